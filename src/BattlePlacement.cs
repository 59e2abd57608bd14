/*
 * Runs the pre-battle placement screen: it builds one UI grid per team, fills a side panel with
 * buttons for the characters of the type picked in the dropdown, and keeps each team's placement
 * list, placed-block count and gem spending. Every team-specific call (the checks, add, remove and
 * clear) acts on CurrentTeam, so SwitchTeam decides which side grid cells change. After each
 * change BattleUI redraws the gem counters, and BattleUI.StartBattle later reads TeamA and TeamB.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattlePlacement : MonoBehaviour
{
    [Header("Teams")]
    public Teams CurrentTeam;

    [Header("UI Grid")]
    public int Rows;
    public int Columns;
    public GameObject UICell;
    public Dropdown CharacterTypeSelecter;

    [Header("Grid A")]
    public Transform GridA;
    /// <summary>
    /// Number of cells placed on grid A; CheckGridValue compares it with TotalBlocks to tell
    /// whether the grid is full.
    /// </summary>
    public int GridA_Blocks;

    [Header("Grid B")]
    public Transform GridB;
    public int GridB_Blocks;

    [Header("Characters")]
    public GameObject CharacterButton;
    public GameObject ButtonHighlight;
    public RectTransform CharactersPanel;

    BattleUI BUI;

    /// <summary>
    /// Total values are the gem budgets set by BattleUI for each game mode; Current values are the
    /// summed Gems of placed characters, so Total minus Current is what is left.
    /// </summary>
    public int TotalAGems;
    public int CurrentAGems;
    public int TotalBGems;
    public int CurrentBGems;

    public int TotalBlocks;
    /// <summary>
    /// Shared slot for the character last picked in the panel; CharacterButton writes into it and
    /// ClearCharacterPanel empties its prefab.
    /// </summary>
    public CellProperties TempItem;
    /// <summary>
    /// Hold the results of the last CheckGridValue and CheckGemsAmount calls between calls.
    /// </summary>
    bool state;
    bool CanPurchase;

    public List<CellProperties> TeamA = new List<CellProperties>();
    public List<CellProperties> TeamB = new List<CellProperties>();

    public List<UIGridCell> GridA_Cells = new List<UIGridCell>();
    public List<UIGridCell> GridB_Cells = new List<UIGridCell>();

    /// <summary>
    /// Set through ToggleGridFunctions; this class itself never reads it.
    /// </summary>
    public bool CanAdd = true;

    void Awake()
    {
        // BattleUI is found first because the calls below use it, and ActivateGameMode sets the
        // gem totals that UpdateInterface divides by.
        BUI = FindObjectOfType<BattleUI>();
        // Computed before any cell exists so CheckGridValue has a limit; for example 4 rows and 5
        // columns give 20.
        TotalBlocks = Rows * Columns;

        GenerateUIGrid(GridA, 1);
        GenerateUIGrid(GridB, 2);
        BUI.ActivateGameMode();
        BUI.UpdateInterface();
        GenerateCharacterPanel();
    }

    /// <summary>
    /// Takes the team by name so it can be wired to a UI event with a string argument; any other
    /// string leaves CurrentTeam unchanged.
    /// </summary>
    public void SwitchTeam(string Team)
    {
        switch (Team)
        {
            case "TeamA":
                CurrentTeam = Teams.TeamA;
                break;
            case "TeamB":
                CurrentTeam = Teams.TeamB;
                break;
            default:
                break;
        }
    }

    public void ToggleGridFunctions(bool Toggle)
    {
        CanAdd = Toggle;
    }

    /// <summary>
    /// Returns true while the current team's grid has room; with TotalBlocks 20, a count of 19
    /// gives true and 20 gives false.
    /// </summary>
    public bool CheckGridValue()
    {
        switch (CurrentTeam)
        {
            case Teams.TeamA:
                state = CheckGridValue(GridA_Blocks);
                break;
            case Teams.TeamB:
                state = CheckGridValue(GridB_Blocks);
                break;
            default:
                break;
        }
        return state;
    }

    bool CheckGridValue(int amount)
    {
        if (amount == TotalBlocks)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Compares the current team's remaining gems with the cost: TotalAGems 500 and CurrentAGems
    /// 420 leave 80, so an amount of 100 returns false and 80 returns true.
    /// </summary>
    public bool CheckGemsAmount(int amount)
    {
        switch (CurrentTeam)
        {
            case Teams.TeamA:
                if(TotalAGems - CurrentAGems >= amount)
                {
                    CanPurchase = true;
                }
                else
                {
                    CanPurchase = false;
                }
                break;

            case Teams.TeamB:
                if (TotalBGems - CurrentBGems >= amount)
                {
                    CanPurchase = true;
                }
                else
                {
                    CanPurchase = false;
                }
                break;
            default:
                break;
        }
        return CanPurchase;
    }

    /// <summary>
    /// Appends the item to the current team, counts one more placed block, adds its gem cost and
    /// redraws the counters; room and budget are checked separately by CheckGridValue and
    /// CheckGemsAmount.
    /// </summary>
    public void AddToTeam(CellProperties Item)
    {
        switch (CurrentTeam)
        {
            case Teams.TeamA:
                TeamA.Add(Item);
                GridA_Blocks++;
                CurrentAGems += Item.Gems;
                break;
            case Teams.TeamB:
                TeamB.Add(Item);
                GridB_Blocks++;
                CurrentBGems += Item.Gems;
                break;
            default:
                break;
        }
        BUI.UpdateInterface();
    }

    public void RemoveFromTeam(CellProperties Item)
    {
        switch (CurrentTeam)
        {
            case Teams.TeamA:
                // The stored entry is matched by row and column, not by reference, so a different
                // object for the same cell removes it; the gem refund uses the passed item's Gems.
                TeamA.Remove(TeamA.Find(i => i.ColumnIndex == Item.ColumnIndex && i.RowIndex == Item.RowIndex));
                GridA_Blocks--;
                CurrentAGems -= Item.Gems;
                break;

            case Teams.TeamB:
                TeamB.Remove(TeamB.Find(i => i.ColumnIndex == Item.ColumnIndex && i.RowIndex == Item.RowIndex));
                GridB_Blocks--;
                CurrentBGems -= Item.Gems;
                break;
            default:
                break;
        }
        BUI.UpdateInterface();
    }

    public void ClearGrid()
    {
        // RemoveFromTeam works on the current team, so each grid is cleared as its own team.
        Teams Current = CurrentTeam;
        CurrentTeam = Teams.TeamA;
        for (int i = 0; i < GridA_Cells.Count; i++)
        {
            GridA_Cells[i].ClearCell();
        }

        // Gems are zeroed and the list's capacity released only when clearing left the team empty.
        if (TeamA.Count == 0)
        {
            CurrentAGems = 0;
            TeamA.Clear();
            TeamA.TrimExcess();
        }

        CurrentTeam = Teams.TeamB;
        for (int i = 0; i < GridB_Cells.Count; i++)
        {
            GridB_Cells[i].ClearCell();
        }

        if (TeamB.Count == 0)
        {
            CurrentBGems = 0;
            TeamB.Clear();
            TeamB.TrimExcess();
        }
        // Restores the team that was active before the clear so later calls go to the same side.
        CurrentTeam = Current;
        BUI.UpdateInterface();
    }

    /// <summary>
    /// Same clearing as ClearGrid, but for the current team only and without a final interface
    /// refresh.
    /// </summary>
    public void ClearCurrentGrid()
    {
        switch (CurrentTeam)
        {
            case Teams.TeamA:
                for (int i = 0; i < GridA_Cells.Count; i++)
                {
                    GridA_Cells[i].ClearCell();
                }

                if (TeamA.Count == 0)
                {
                    CurrentAGems = 0;
                    TeamA.Clear();
                    TeamA.TrimExcess();
                }
                break;

            case Teams.TeamB:
                for (int i = 0; i < GridB_Cells.Count; i++)
                {
                    GridB_Cells[i].ClearCell();
                }

                if (TeamB.Count == 0)
                {
                    CurrentBGems = 0;
                    TeamB.Clear();
                    TeamB.TrimExcess();
                }
                break;
            default:
                break;
        }
    }

    void GenerateUIGrid(Transform Parent, int GridIndex) //GridIndex: 1 = Grid A, 2 = Grid B
    {
        // With the constraint count equal to Columns the GridLayoutGroup wraps after each row, so
        // the row-major creation order below matches each cell's cached row and column.
        Parent.GetComponent<GridLayoutGroup>().constraintCount = Columns;
        for (int i = 0; i < Rows; i++)
        {
            for (int j = 0; j < Columns; j++)
            {
                // Cells are created row by row; with 3 columns, the cell at row 1, column 2
                // becomes child number 1 times 3 plus 2, the sixth child.
                var tempCell = Object.Instantiate(this.UICell, Parent.transform.position, Quaternion.identity);
                tempCell.transform.SetParent(Parent);
                // SetParent keeps world scale by default, so local scale is reset to 1 to undo the
                // canvas scaling.
                tempCell.transform.localScale = new Vector3(1, 1, 1);

                tempCell.GetComponent<UIGridCell>().CacheMatrix(i, j);
                // Each cell gets a back reference to this component so it can reach the team
                // methods.
                tempCell.GetComponent<UIGridCell>().BP = this;

                switch (GridIndex)
                {
                    case 1:
                        GridA_Cells.Add(tempCell.GetComponent<UIGridCell>());
                        break;
                    case 2:
                        GridB_Cells.Add(tempCell.GetComponent<UIGridCell>());
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void GenerateCharacterPanel()
    {
        // Old buttons are removed first so changing the dropdown replaces the list instead of
        // adding to it.
        ClearCharacterPanel();
        for (int i = 0; i < GameMeta.Instance.GameCharacters.Count; i++)
        {
            // The dropdown value is zero-based while CharacterType starts at 1, so value 0 lists
            // type 1 characters.
            if (GameMeta.Instance.GameCharacters[i].CharacterType == CharacterTypeSelecter.value + 1)
            {
                var tempItem = Object.Instantiate(this.CharacterButton, CharactersPanel.position, Quaternion.identity);
                tempItem.transform.SetParent(CharactersPanel);
                tempItem.transform.localScale = new Vector3(1, 1, 1);

                AssignCharacterProperties(GameMeta.Instance.GameCharacters[i], tempItem.GetComponent<CharacterButton>());
            }
        }    
    }

    /// <summary>
    /// Copies every meta field onto the button's own CharacterProperties, then has the button draw
    /// them.
    /// </summary>
    void AssignCharacterProperties(CharactersMeta Character, CharacterButton Button)
    {
        Button.CharacterProperties.Index = Character.Index;
        Button.CharacterProperties.Name = Character.Name;
        Button.CharacterProperties.Gems = Character.Gems;
        Button.CharacterProperties.Price = Character.Price;
        Button.CharacterProperties.HP = Character.HP;
        Button.CharacterProperties.Damage = Character.Damage;
        Button.CharacterProperties.Speed = Character.Speed;
        Button.CharacterProperties.Accuracy = Character.Accuracy;
        Button.CharacterProperties.Icon = Character.Icon;
        Button.CharacterProperties.Prefab = Character.Prefab;
        Button.CharacterProperties.RequiredLevel = Character.RequiredLevel;
        Button.CharacterProperties.CharacterType = Character.CharacterType;
        Button.CharacterProperties.isUnlocked = Character.isUnlocked;

        Button.SetButtonProperties();
    }

    void ClearCharacterPanel()
    {
        // Drops the previous selection, whose button is about to be destroyed.
        TempItem.ObjPrefab = null;
        // The highlight is parented to the selected button, so it is detached first; otherwise
        // destroying that button would destroy the highlight too.
        ButtonHighlight.transform.SetParent(null);
        ButtonHighlight.SetActive(false);
        foreach (Transform child in CharactersPanel.transform)
        {
            // Destroy is deferred to the end of the frame, so the children stay in place while the
            // loop walks them.
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Hands the purchase to BattleUI, which shows the confirmation panel and keeps price, index
    /// and type until PurchaseSuccess.
    /// </summary>
    public void PurchaseCharacter(int price, int index, int type)
    {
        BUI.ActivatePurchase(price, index, type);
    }

    public void NotEnoughCoins()
    {
        BUI.NotEnoughCoins.SetActive(true);
    }
}
