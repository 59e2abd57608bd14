/*
 * Checks the placement screen before a battle: the panels each mode shows, the gems a placed or
 * removed soldier costs, the two-player budget rules, and buying locked characters with coins.
 * Tests drive it with click, pick and type lines and read back the BattlePlacement found by
 * Placement(), its team lists and gem counters, and the cell icons and labels. Writing
 * SaveData.json before StartGame seeds the coins for the purchase tests.
 */
using System.IO;
using BrireLio.GameDevKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlacementTests : GameTest
{
    static BattlePlacement Placement()
    {
        return Object.FindObjectOfType<BattlePlacement>();
    }

    [Fact]
    public void PlacementScreenFollowsModeAndCharacterType()
    {
        StartGame("play 1 1");
        // Level 1 gives two 3 by 3 grids of 9 cells, the single-player panel with a 400 gem
        // budget, and a Sniper locked behind level 2.
        Assert.Equal((9, 9), (Placement().GridA_Cells.Count, Placement().GridB_Cells.Count));
        Assert.Null(Player.Find("MultiPlayer"));
        Assert.Equal("0 / 400", Text("SinglePlayer/Gems"));
        Assert.True(Clickable("Infantry"));
        Assert.False(Clickable("Sniper"));
        Assert.Equal("2", Text("Sniper/LockedState/RequiredLevel"));
        // Picking character type 1 and rebuilding the panel drops Infantry; two-player mode then
        // shows 500 per player, and sandbox unlocks Sniper with 0 AI gems.
        Play("pick CharacterType 1", "click Placement GenerateCharacterPanel");
        Assert.Null(Player.Find("Infantry"));
        Play("play 2");
        Assert.Null(Player.Find("SinglePlayer"));
        Assert.NotNull(Player.Find("GemsLimitPanel"));
        Assert.Equal(("0 / 500", "0 / 500"), (Text("PlayerOneGems"), Text("PlayerTwoGems")));
        Play("play 4");
        Assert.NotNull(Player.Find("Sandbox"));
        Assert.True(Clickable("Sniper"));
        Assert.Equal("0", Text("PlayerAIGems"));
    }

    [Fact]
    public void PlacingSoldierSpendsItsGems()
    {
        // Infantry on A_1_2 records row 1 and column 2 and copies its stats and prefab; 50 of 400
        // gems fill the bar to 50 / 400 = 0.125.
        StartGame("play 1 1", "click Infantry SelectCharacter", "click A_1_2 ToggleGridCell");
        CellProperties placed = Assert.Single(Placement().TeamA);
        Assert.Equal((1, 2, 50, 300, 30, 7, 2), (placed.RowIndex, placed.ColumnIndex, placed.Gems, placed.HP, placed.Damage, placed.Speed, placed.Accuracy));
        Assert.Same(Scenes.Prefab(1), placed.ObjPrefab);
        Assert.True(Player.Find("A_1_2/Icon").GetComponent<Image>().enabled);
        Assert.Equal("50 / 400", Text("SinglePlayer/Gems"));
        Assert.Equal(0.125f, Player.Find("GemsFill").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void RemovingAndClearingGiveGemsBack()
    {
        // Four infantry at 50 gems each; after ToggleGridFunctions false a click on B_0_0 removes
        // it, leaving team B one soldier and 50 gems spent.
        StartGame("play 2", "click Infantry SelectCharacter", "click A_0_0 ToggleGridCell", "click A_0_1 ToggleGridCell",
            "click Placement SwitchTeam TeamB", "click B_0_0 ToggleGridCell", "click B_0_1 ToggleGridCell",
            "click Placement ToggleGridFunctions false", "click B_0_0 ToggleGridCell");
        BattlePlacement bp = Placement();
        Assert.Equal((2, 1, 50), (bp.TeamA.Count, bp.TeamB.Count, bp.CurrentBGems));
        Assert.Equal("50 / 500", Text("PlayerTwoGems"));
        Assert.False(Player.Find("B_0_0/Icon").GetComponent<Image>().enabled);
        // ClearCurrentGrid empties only team B, the team now selected, and gives its 50 gems back;
        // ClearGrid then empties team A too.
        Play("click Placement ClearCurrentGrid");
        Assert.Equal((2, 0, 100, 0), (bp.TeamA.Count, bp.TeamB.Count, bp.CurrentAGems, bp.CurrentBGems));
        Play("click Placement ClearGrid");
        Assert.Equal((0, 0), (bp.TeamA.Count, bp.CurrentAGems));
        Assert.Equal("0 / 500", Text("PlayerOneGems"));
    }

    [Fact]
    public void TwoPlayersSwitchTeamAndSetTheirBudget()
    {
        // The Rifleman costs 100; a budget of 300 confirmed with Set becomes both totals and
        // resets the placements, removing that Rifleman and zeroing both spent counters.
        StartGame("play 2", "click Placement SwitchTeam TeamB", "click Rifleman SelectCharacter", "click B_2_2 ToggleGridCell");
        BattlePlacement bp = Placement();
        Assert.Equal((0, 1), (bp.TeamA.Count, bp.TeamB.Count));
        Assert.Equal("100 / 500", Text("PlayerTwoGems"));
        Play("type GemsInput 300", "click GemsInput CheckGemsAmount", "click Set SetMultiplayerGemsAmount");
        Assert.Equal((300, 300, 0, 0, 0), (bp.TotalAGems, bp.TotalBGems, bp.CurrentAGems, bp.CurrentBGems, bp.TeamB.Count));
        Assert.Equal(("0 / 300", "0 / 300"), (Text("PlayerOneGems"), Text("PlayerTwoGems")));
    }

    [Fact]
    public void RefusesSoldierOverBudgetOrOnFullGrid()
    {
        // Bazooka costs 150: two fit in 400 with 300 spent, a third would need 450, so A_0_2 stays
        // empty.
        StartGame("play 1 1", "click Bazooka SelectCharacter", "click A_0_0 ToggleGridCell", "click A_0_1 ToggleGridCell", "click A_0_2 ToggleGridCell");
        Assert.Equal(2, Placement().TeamA.Count);
        Assert.Equal("300 / 400", Text("SinglePlayer/Gems"));
        Assert.False(Player.Find("A_0_2/Icon").GetComponent<Image>().enabled);
        // In sandbox nine infantry fill team A's grid for 450 gems; another click on the occupied
        // A_0_0 and a click on team B's B_0_0 leave count, gems and B_0_0 unchanged.
        Play("play 4", "click Infantry SelectCharacter");
        foreach (UIGridCell cell in Placement().GridA_Cells)
        {
            Play("click " + cell.name + " ToggleGridCell");
        }
        Play("click A_0_0 ToggleGridCell", "click B_0_0 ToggleGridCell");
        Assert.Equal((9, 450), (Placement().TeamA.Count, Placement().CurrentAGems));
        Assert.False(Player.Find("B_0_0").GetComponent<UIGridCell>().Occupied);
    }

    [Fact]
    public void GemsInputRefusesEmptyNonNumericOrNonPositiveBudget()
    {
        StartGame("play 2");
        foreach (string text in new[] { "", "many", "0", "-5" })
        {
            // Each bad entry follows a valid 300 so Set has just been turned on; the check must
            // turn it off again for empty, non-numeric, zero and negative text.
            Play("type GemsInput 300", "click GemsInput CheckGemsAmount", "type GemsInput " + text, "click GemsInput CheckGemsAmount");
            Assert.False(Clickable("Set"));
        }
        Play("click Set SetMultiplayerGemsAmount");
        Assert.Contains("Set can't be clicked now", Printed);
        Assert.Equal(500, Placement().TotalAGems);
    }

    [Fact]
    public void BuyingLockedCharacterSpendsCoinsAndUnlocksIt()
    {
        // 600 coins pay the Sniper's 500, leaving 100 in memory, label and file, and the saved
        // roster marks Sniper unlocked.
        File.WriteAllText(SavePath, "{\"Coins\":600}");
        StartGame("play 1 1", "click Sniper/LockedState/Buy PurchaseCharacter");
        Assert.Equal("500", Text("PurchasePanel/Price"));
        Play("click Confirm PurchaseSuccess");
        Assert.Equal(100, SaveData.Instance.Coins);
        Assert.Equal("100", Text("Coins"));
        Assert.True(Clickable("Sniper"));
        Assert.Contains("\"Coins\":100,", File.ReadAllText(SavePath));
        Assert.Contains("\"RequiredLevel\":2,\"CharacterType\":1,\"isUnlocked\":true", File.ReadAllText(SavePath));
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsNotEnoughCoins()
    {
        // With 499, one short, NotEnoughCoins opens instead of the purchase panel and coins and
        // lock stay as they were.
        File.WriteAllText(SavePath, "{\"Coins\":499}");
        StartGame("play 1 1", "click Sniper/LockedState/Buy PurchaseCharacter");
        Assert.NotNull(Player.Find("NotEnoughCoins"));
        Assert.Null(Player.Find("PurchasePanel"));
        Assert.Contains("Cannot Purchase", Printed);
        Assert.Equal(499, SaveData.Instance.Coins);
        Assert.False(Clickable("Sniper"));
    }
}
