/*
 * Checks how saved progress and the built-in roster combine, how a level rise unlocks characters,
 * and how LevelManager's level teams take their stats from the roster.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BrireLio.GameDevKit;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void RosterMergesSavedProgressAndSavesNewCharacters()
    {
        // Saved Veteran and Sniper come first with their saved values; Rifleman and Bazooka are
        // missing, so each is appended, printing "New Characters Added !" once apiece, and Bazooka
        // is saved with its built-in HP of 250.
        File.WriteAllText(SavePath, "{\"Characters\":[{\"Name\":\"Veteran\",\"Index\":1,\"HP\":999,\"RequiredLevel\":1,\"CharacterType\":1,\"isUnlocked\":true},"
            + "{\"Name\":\"Sniper\",\"Index\":4,\"Price\":500,\"RequiredLevel\":2,\"CharacterType\":1,\"isUnlocked\":true}]}");
        StartGame();
        CharactersMeta[] roster = GameMeta.Instance.GameCharacters.ToArray();
        Assert.Equal(new[] { "Veteran", "Sniper", "Rifleman", "Bazooka" }, roster.Select(c => c.Name));
        Assert.Equal((999, true, 250), (roster[0].HP, roster[1].isUnlocked, roster[3].HP));
        Assert.Same(Scenes.Prefab(3), roster[3].Prefab);
        Assert.Equal(2, Regex.Matches(Printed, "New Characters Added !").Count);
        Assert.Contains("{\"Name\":\"Bazooka\",\"Index\":3,\"Gems\":150,\"Price\":0,\"HP\":250", File.ReadAllText(SavePath));
    }

    [Fact]
    public void LevelUpUnlocksCharactersOfReachedLevel()
    {
        StartGame();
        SaveData.Instance.Level = 2;
        GameMeta.Instance.UnlockCharactersOnLevelUpdate();
        Assert.True(GameMeta.Instance.GameCharacters.Single(c => c.Name == "Sniper").isUnlocked);
        Assert.Contains("\"RequiredLevel\":2,\"CharacterType\":1,\"isUnlocked\":true", File.ReadAllText(SavePath));
        Play("play 1 2");
        Assert.True(Clickable("Sniper"));
    }

    [Fact]
    public void LevelManagerFillsLevelTeamFromRosterAndShowsLevel()
    {
        StartGame("play 1 2");
        LevelManager.Level level = Object.FindObjectOfType<LevelManager>().Levels[1];
        // Each level 2 enemy carries roster stats, and level 2 raises the single-player budget to
        // 500.
        Assert.Equal(new[] { (300, 30, 7, 2), (200, 25, 5, 15), (250, 40, 4, 12) }, level.TeamB.Select(c => (c.HP, c.Damage, c.Speed, c.Accuracy)));
        Assert.Equal("LEVEL    <color=#215184FF>2</color>", Text("LevelNumber"));
        Assert.Equal("0 / 500", Text("SinglePlayer/Gems"));
    }
}
