/*
 * Drives the placement screen's HUD: for each game mode it sets BattlePlacement's gem budgets and
 * shows the matching panel, and it redraws the gem counters whenever BattlePlacement changes. It
 * also runs the character purchase flow: ActivatePurchase stores the pending price, index and
 * type, and PurchaseSuccess spends coins, saves and rebuilds the panel. StartBattle passes both
 * teams to GameManager before loading the battle scene. Game mode 3 sets no budget and redraws
 * nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireLio.GameDevKit;
using BrireLio.EasyMonetizer;

public class BattleUI : MonoBehaviour
{
    [Header("Single Player")]
    public GameObject SinglePlayerObj;
    public Text GemsAmount;
    public Image GemsFill;
    public Text LevelNumber;

    [Header("Multi Player")]
    public GameObject MultiPlayerObj;
    public GameObject GemsLimitPanel;
    public Text PlayerOneGems;
    public Image PlayerOneGemsFill;
    public Text PlayerTwoGems;
    public Image PlayerTwoGemsFill;
    public Button SetButton;
    public InputField GemsAmountField;

    [Header("Sandbox")]
    public GameObject SandboxObj;
    public Image PlayerYouBtn;
    public Sprite[] PlayerYou;
    public Text PlayerYouGems;
    public Image PlayeAIBtn;
    public Sprite[] PlayerAI;
    public Text PlayerAIGems;

    public GameObject CharacterPurchasePanel;
    public GameObject NotEnoughCoins;
    public Text CharacterPrice;
    public Text StoreCoins;

    public BattlePlacement BP;
    public LevelManager LM;

    /// <summary>
    /// Pending purchase, kept from ActivatePurchase until PurchaseSuccess.
    /// </summary>
    int tempPrice;
    int tempIndex;
    int tempType;

    void Start()
    {
        UpdateCoins();
    }

    public void UpdateCoins()
    {
        StoreCoins.text = SaveData.Instance.Coins.ToString();
    }

    public void ActivateGemsLimitPanel()
    {
        GemsLimitPanel.SetActive(true);
    }

    public void ActivateGameMode()
    {
        switch (GameManager.Instance.GameMode)
        {
            case 1:
                // Levels is zero-based while CurrentLevel starts at 1, so level 1 reads Levels[0].
                BP.TotalAGems = LM.Levels[GameManager.Instance.CurrentLevel - 1].TotalGems;
                LevelNumber.text = "LEVEL    <color=#215184FF>" + GameManager.Instance.CurrentLevel + "</color>";
                SinglePlayerObj.SetActive(true);
                break;

            case 2:
                // Multiplayer starts each player at 500 gems and opens the panel for entering
                // another limit.
                GemsLimitPanel.SetActive(true);
                BP.TotalAGems = 500;
                BP.TotalBGems = 500;
                MultiPlayerObj.SetActive(true);
                break;

            case 3:
                break;

            case 4:
                // Sandbox gets a very large budget; UpdateSandbox shows only the spent gems, with
                // no fill bar.
                BP.TotalAGems = 999999999;
                BP.TotalBGems = 999999999;
                SandboxObj.SetActive(true);
                break;
        }
    }

    public void UpdateInterface()
    {
        switch (GameManager.Instance.GameMode)
        {
            case 1:
                UpdateSinglePlayer();
                break;

            case 2:
                UpdateMultiPlayer();
                break;

            case 3:
                break;

            case 4:
                UpdateSandbox();
                break;
        }
    }

    void UpdateSinglePlayer()
    {
        GemsAmount.text = BP.CurrentAGems + " / " + BP.TotalAGems;
        // The float cast avoids integer division: 120 of 500 gems gives a fill of 0.24 rather than
        // 0.
        GemsFill.fillAmount = (float)BP.CurrentAGems / BP.TotalAGems;
    }

    void UpdateMultiPlayer()
    {
        PlayerOneGems.text = BP.CurrentAGems + " / " + BP.TotalAGems;
        PlayerTwoGems.text = BP.CurrentBGems + " / " + BP.TotalBGems;

        PlayerOneGemsFill.fillAmount = (float)BP.CurrentAGems / BP.TotalAGems;
        PlayerTwoGemsFill.fillAmount = (float)BP.CurrentBGems / BP.TotalBGems;
    }

    void UpdateSandbox()
    {
        PlayerYouGems.text = BP.CurrentAGems.ToString();
        PlayerAIGems.text = BP.CurrentBGems.ToString();
    }

    /// <summary>
    /// Enables the Set button only for text that parses as a positive integer, so "250" passes
    /// while "0" or "abc" do not; SetMultiplayerGemsAmount relies on this when it calls int.Parse.
    /// </summary>
    public void CheckGemsAmount()
    {
        int amount;
        if(int.TryParse(GemsAmountField.text, out amount) && amount > 0)
        {
            SetButton.interactable = true;
        }
        else
        {
            SetButton.interactable = false;
        }
    }

    public void SetMultiplayerGemsAmount()
    {
        BP.TotalAGems = int.Parse(GemsAmountField.text);
        BP.TotalBGems = int.Parse(GemsAmountField.text);
        // Existing placements are cleared so spending restarts against the new budget, and the
        // spent counters are zeroed after it in any case.
        BP.ClearGrid();

        BP.CurrentAGems = 0;
        BP.CurrentBGems = 0;
        UpdateInterface();
    }

    public void ActivatePurchase(int Price, int CharIndex, int Type)
    {
        CharacterPurchasePanel.SetActive(true);
        CharacterPrice.text = Price.ToString();
        tempPrice = Price;
        tempIndex = CharIndex;
        tempType = Type;
    }

    public void PurchaseSuccess()
    {
        // Looks for the saved character with the pending type and index; on a match it deducts the
        // price, saves, reloads GameMeta so its unlocked flag is current, refreshes the coin label
        // and rebuilds the panel so the button shows as unlocked.
        for (int i = 0; i < SaveData.Instance.Characters.Count; i++)
        {
            if (SaveData.Instance.Characters[i].CharacterType == tempType && SaveData.Instance.Characters[i].Index == tempIndex)
            {
                SaveData.Instance.Characters[i].isUnlocked = true;
                SaveData.Instance.Coins -= tempPrice;
                SaveLoad.SaveProgress();
                GameMeta.Instance.InitializeMeta();
                UpdateCoins();

                BP.GenerateCharacterPanel();
            }
        }
    }

    public void StartBattle()
    {
        // Single player fights the level's predefined TeamB; every other mode fights the
        // placements on the second grid.
        GameManager.Instance.TeamA = BP.TeamA;
        switch (GameManager.Instance.GameMode)
        {
            case 1:
                GameManager.Instance.TeamB = LM.Levels[GameManager.Instance.CurrentLevel - 1].TeamB;
                break;
            default:
                GameManager.Instance.TeamB = BP.TeamB;
                break;
        }
        // Chains a 1.5 second fade, the load of the Battle scene and a 1.5 second fade back.
        Fader.Instance.FadeIn(1.5f).LoadLevel("Battle").FadeOut(1.5f);
    }
}
