/*
 * Manages one cell of a placement grid through ToggleGridCell. The cell either takes the unit that
 * BP has staged in TempItem, copying its stats into Cell_Grid and adding it to BP's current team,
 * or empties itself and removes that unit from the team.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGridCell : MonoBehaviour {
    public CellProperties Cell_Grid;
    public Image Icon;
    public Teams Team;
    public bool Occupied;
    public BattlePlacement BP;
    

    // Use this for initialization
    void Start () {
        Occupied = false;
    }

    public void CacheMatrix(int x, int y) {
        Cell_Grid.RowIndex = x;
        Cell_Grid.ColumnIndex = y;
    }
    public void ToggleGridCell() {
        // An occupied cell clears only while BP.CanAdd is false, so toggling it while adding is
        // allowed does nothing.
        if (Occupied) {            
            if (!BP.CanAdd) {
                ClearCell();
            }           
        } else if (!Occupied && BP.CanAdd && BP.TempItem.ObjPrefab != null) {
            AddToCell();
        }
        
    }

    void AddToCell() {
        // Gems is set before the checks because CheckGemsAmount reads it, and it is reset to 0 on
        // rejection.
        Cell_Grid.Gems = BP.TempItem.Gems;
        if (BP.CheckGridValue() && BP.CheckGemsAmount(Cell_Grid.Gems)) {
            Icon.sprite = BP.TempItem.Icon;
            Icon.enabled = true;

            Cell_Grid.ObjPrefab = BP.TempItem.ObjPrefab;
            Cell_Grid.HP = BP.TempItem.HP;
            Cell_Grid.Speed = BP.TempItem.Speed;
            Cell_Grid.Damage = BP.TempItem.Damage;
            Cell_Grid.Accuracy = BP.TempItem.Accuracy;
            Cell_Grid.Icon = BP.TempItem.Icon;

            Team = BP.CurrentTeam;
            Occupied = true;      

            BP.AddToTeam(Cell_Grid);
        } else {
            Cell_Grid.Gems = 0;
        }        
    }

    public void ClearCell() {
        // The unit leaves the team before its stats are zeroed.
        BP.RemoveFromTeam(Cell_Grid);

        Icon.sprite = null;
        Icon.enabled = false;

        Cell_Grid.ObjPrefab = null;
        Cell_Grid.Icon = null;

        Cell_Grid.HP = 0;
        Cell_Grid.Gems = 0;
        Cell_Grid.Speed = 0;
        Cell_Grid.Accuracy = 0;
        Cell_Grid.Damage = 0;

        Occupied = false;
    }
}
