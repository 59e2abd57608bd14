/*
 * Drives whole battles through the player script and checks units, results, analytics and audio
 * lines, plus a few parts built by hand with no scene behind them. Fight picks a mode, places team
 * A, switches to team B and places its list, then starts; Unit reads a spawned soldier by a name
 * that follows its grid cell, so cell A_2_1 gives TeamA_2_1; Result polls until the Status object
 * exists. The hand-built tests set layers, masks, columns and manager lists themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrireLio.GameDevKit;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Chooses the mode, places team A's soldiers, then team B's ("Infantry A_0_0"), and starts the
    /// battle.
    /// </summary>
    void Fight(string mode, string[] teamA, params string[] teamB)
    {
        Play(mode);
        // The "TeamB TeamB" entry sits between the two lists, so every soldier after it is placed
        // once the loop has clicked SwitchTeam TeamB.
        foreach (string soldier in teamA.Concat(new[] { "TeamB TeamB" }).Concat(teamB))
        {
            string[] words = soldier.Split(' ');
            Play(words[0] == "TeamB" ? "click Placement SwitchTeam TeamB" : "click " + words[0] + " SelectCharacter", "click " + words[1] + " ToggleGridCell");
        }
        // After these 1.6 seconds callers read spawned units straight away.
        Play("click Canvas StartBattle", "wait 1.6");
    }

    static AIBehaviour Unit(string name)
    {
        return Player.Find(name).GetComponent<AIBehaviour>();
    }

    /// <summary>
    /// Waits for the battle's result and returns the status text.
    /// </summary>
    string Result()
    {
        // Polls in 0.1 second steps for at most 400 steps, 40 seconds of game time; if Status
        // never appears, Text fails on the missing object instead of the loop running on.
        for (int i = 0; i < 400 && Player.Find("Status") == null; i++)
        {
            Play("wait 0.1");
        }
        return Text("Status");
    }

    [Fact]
    public void StartBattleSendsPlacedTeamAndLevelOrPlacedTeamB()
    {
        StartGame();
        // Level 1 supplies team B with units on B_0_0 and B_0_1, HP 200 and 300, against the
        // placed Bazooka's 250.
        Fight("play 1 1", new[] { "Bazooka A_2_1" });
        Assert.Equal("Battle", Engine.ActiveScene);
        Assert.Equal((250, 200, 300), (Unit("TeamA_2_1").HP, Unit("TeamB_0_0").HP, Unit("TeamB_0_1").HP));
        Assert.Equal("<size=38>YOU</size>", Text("TeamAName"));
        Play("wait 1.5");
        // The second Fight in two-player mode uses only the placed Rifleman for team B, so the
        // level's unit at B_0_1 is gone and the header names player two.
        Fight("play 2", new[] { "Infantry A_0_0" }, "Rifleman B_1_2");
        Assert.Equal((300, 200), (Unit("TeamA_0_0").HP, Unit("TeamB_1_2").HP));
        Assert.Null(Player.Find("TeamB_0_1"));
        Assert.Equal("<size=22>PLAYER</size>\n<size=34>TWO</size>", Text("TeamBName"));
    }

    [Fact]
    public void SandboxBattleHitsWithEachWeaponKindUntilWin()
    {
        StartGame();
        // The loop samples the enemy's HP every 0.02 seconds until its object is gone or 40
        // seconds pass; the drops seen must include 25, 30 and 40, one per weapon kind, while zero
        // steps are allowed.
        Fight("play 4", new[] { "Infantry A_0_0", "Rifleman A_0_1", "Bazooka A_0_2" }, "Infantry B_0_1");
        AIBehaviour enemy = Unit("TeamB_0_1");
        // Team B's bar is full at 1 while its only soldier lives and falls to 0 once it dies.
        Assert.Equal(1f, Player.Find("TeamBProgress").GetComponent<EnergyBar>().ValueF);
        HashSet<int> hits = new HashSet<int>();
        for (int hp = enemy.HP; enemy != null && Time.time < 40; hp = enemy.HP)
        {
            Play("wait 0.02");
            hits.Add(hp - enemy.HP);
        }
        Assert.Subset(hits, new HashSet<int> { 25, 30, 40 });
        Assert.Equal("YOU  WIN  !", Result());
        Assert.Equal(0f, Player.Find("TeamBProgress").GetComponent<EnergyBar>().ValueF);
        Assert.Equal(1f, Player.Find("TeamAProgress").GetComponent<EnergyBar>().ValueF);
        // The Rifleman at A_0_1 ends below its 200 HP, so the enemy fired back before losing.
        Assert.True(Unit("TeamA_0_1").HP < 200);
        Assert.Contains("[analytics] Sandbox: Current Level=1, Team A-Total=3, Team A-Remaining=3, Team B-Total=1, Team B-Remaining=0", Printed);
        Assert.Contains("[audio] SFX plays Victory\n[audio] GameController paused BattleMusic", Printed);
        Play("wait 4.5");
        Assert.Equal("PlayerSelection", Engine.ActiveScene);
    }

    [Fact]
    public void CampaignLossCallsGameLoose()
    {
        StartGame();
        // A lone infantry loses level 1; 3 seconds later GameLoose reports player 0, and 1.5
        // seconds after that the scene is PlayerSelection with the saved level still 1.
        Fight("play 1 1", new[] { "Infantry A_0_0" });
        Assert.Equal("YOU  LOOSE  !", Result());
        Assert.Contains("[analytics] Level Failed: Current Level=1, Team A-Total=1, Team A-Remaining=0", Printed);
        Assert.Contains("[audio] SFX plays Defeat", Printed);
        Play("wait 3");
        Assert.Contains("Player 0 lost the level.", Printed);
        Play("wait 1.5");
        Assert.Equal(("PlayerSelection", 1), (Engine.ActiveScene, SaveData.Instance.Level));
    }

    [Fact]
    public void CampaignWinBelowReachedLevelKeepsLevel()
    {
        // The save starts at level 2, so winning level 1 reports the level complete but leaves the
        // reached level at 2.
        File.WriteAllText(SavePath, "{\"Level\":2}");
        StartGame();
        Fight("play 1 1", new[] { "Infantry A_0_1", "Rifleman A_0_0", "Bazooka A_1_1" });
        Assert.Equal("YOU  WIN  !", Result());
        Assert.Equal(("5", "2"), (Text("TotalSoldiers"), Text("TotalKills")));
        Assert.Contains("[analytics] Level Complete: Current Level=1", Printed);
        Play("wait 4.5");
        Assert.DoesNotContain("lost the level", Printed);
        Assert.Equal(("PlayerSelection", 2), (Engine.ActiveScene, SaveData.Instance.Level));
    }

    [Fact]
    public void TwoPlayerWinReturnsToPlayerSelection()
    {
        StartGame();
        // Player two's Bazooka and Rifleman beat one infantry; the later fight in mode 3 keeps
        // teams of 2 and 1 in GameManager and player one wins it.
        Fight("play 2", new[] { "Infantry A_0_0" }, "Bazooka B_0_0", "Rifleman B_0_1");
        Assert.Equal("PLAYER  TWO  WINS  !", Result());
        Assert.Contains("[analytics] Multiplayer: Current Level=1, Team A-Total=1, Team A-Remaining=0, Team B-Total=2", Printed);
        Assert.Contains("[audio] SFX plays Victory", Printed);
        Play("wait 4.5");
        Assert.Equal("PlayerSelection", Engine.ActiveScene);
        Fight("play 3", new[] { "Bazooka A_0_0", "Rifleman A_0_1" }, "Infantry B_0_0");
        Assert.Equal((2, 1), (GameManager.Instance.TeamA.Count, GameManager.Instance.TeamB.Count));
        Assert.Equal("PLAYER  ONE  WINS  !", Result());
        Assert.Contains("[analytics] Multiplayer: Current Level=1, Team A-Total=2, Team A-Remaining=2, Team B-Total=1, Team B-Remaining=0", Printed);
    }

    [Fact]
    public void DrawWhenBothTeamsEmpty()
    {
        StartGame();
        // Two infantry meet in sandbox; after 15 seconds both have fallen, giving DRAW and the
        // sandbox draw line before the defeat sound.
        Fight("play 4", new[] { "Infantry A_0_0" }, "Infantry B_0_0");
        Play("wait 15");
        Assert.Equal("DRAW  !", Text("Status"));
        Assert.Contains("[analytics] Sandbox Draw: Current Level=1, Team A-Total=1, Team A-Remaining=0, Team B-Total=1, Team B-Remaining=0\n[audio] SFX plays Defeat", Printed);
        Play("wait 4.5");
        Assert.Equal("PlayerSelection", Engine.ActiveScene);
    }

    [Fact]
    public void UnitsTakeTheirTeamColour()
    {
        StartGame();
        Fight("play 1 1", new[] { "Rifleman A_0_0" });
        AIManager manager = Object.FindObjectOfType<AIManager>();
        // Each spawned renderer takes AIManager's colour for its team, on the placed side and the
        // level's side alike.
        Assert.Equal(manager.TeamAColor, Player.Find("TeamA_0_0").GetComponent<Renderer>().material.color);
        Assert.Equal(manager.TeamBColor, Player.Find("TeamB_0_1").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void GdkDemoHandsButtonCallsToGameManager()
    {
        StartGame();
        // An empty team A still reaches the battle scene, where the Battle object's demo buttons
        // reach GameManager: PauseTimer sets timeScale to 0, ResumeTimer sets it to 1, and
        // SwitchPlayer 2 after a pause also leaves it at 1.
        Fight("play 1 1", new string[0]);
        Play("click Battle PauseTimer");
        Assert.Equal(0f, Time.timeScale);
        Play("click Battle ResumeTimer");
        Assert.Equal(1f, Time.timeScale);
        Play("click Battle PauseTimer", "click Battle SwitchPlayer 2");
        Assert.Equal((2, 1f), (GameManager.Instance.CurrentPlayer, Time.timeScale));
        // TaskComplete raises the saved level from 1 to 2 and so unlocks the Sniper, whose
        // required level is 2.
        Play("click Battle TaskComplete");
        Assert.Equal(2, SaveData.Instance.Level);
        Assert.True(GameMeta.Instance.GameCharacters.Single(c => c.Name == "Sniper").isUnlocked);
        // GameLoose 1 names player 1, and within 7 seconds the game is back at PlayerSelection.
        Play("click Battle GameLoose 1", "wait 7");
        Assert.Contains("Player 1 lost the level.", Printed);
        Assert.Equal("PlayerSelection", Engine.ActiveScene);
    }

    /// <summary>
    /// Puts a still target on layer 11 with a collider; the AIBehaviour is disabled so only its HP
    /// matters, starting at 100 so hits can be counted.
    /// </summary>
    static AIBehaviour Target(float z)
    {
        GameObject go = new GameObject("Target");
        go.layer = 11;
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<SphereCollider>();
        AIBehaviour ai = go.AddComponent<AIBehaviour>();
        ai.enabled = false;
        ai.HP = 100;
        return ai;
    }

    [Fact]
    public void BulletHitsFirstEnemyOnlyAndGoesBackToPool()
    {
        StartGame();
        ProjectileWeapon gun = new GameObject("Gun").AddComponent<ProjectileWeapon>();
        gun.WeaponOrigin = gun.transform;
        gun.bulletPrefab = Scenes.Prefab(2).GetComponent<AIWeapon>().BulletPrefab;
        gun.WeaponDamage = 30;
        gun.BulletForce = 1500f;
        gun.CollisionMask = "TeamB";
        // 1 << 11 is 2048, the bit of layer 11 that Target gives each target.
        gun.LayerIndex = 1 << 11;
        // Targets at z 3 and z 6 line up in front of the gun, so the bullet stops at the first:
        // 100 - 30 = 70 while the one behind keeps 100, and the bullet ends inactive instead of
        // destroyed.
        AIBehaviour first = Target(3), behind = Target(6);
        gun.WeaponAttack(0);
        Play("wait 0.04");
        // Found after 0.04 seconds, while the bullet is still in flight and active.
        ProjectileBullet bullet = Object.FindObjectOfType<ProjectileBullet>();
        Play("wait 0.5");
        Assert.Equal((70, 100, false), (first.HP, behind.HP, bullet.gameObject.activeSelf));
        // Made explosive with radius 1, the next shot still can't reach the target 3 units behind,
        // so only the first drops from 70 to 40.
        bullet.isExplosive = true;
        bullet.ExplosionRadius = 1f;
        gun.WeaponAttack(0);
        Play("wait 0.5");
        Assert.Equal((40, 100, false), (first.HP, behind.HP, bullet.gameObject.activeSelf));
    }

    /// <summary>
    /// Registers a bare soldier at x with the manager; Column is set before AddToList because
    /// RemoveFromList matches entries by column.
    /// </summary>
    static AIBehaviour Soldier(AIManager manager, Teams team, int column, float x)
    {
        GameObject go = new GameObject("Soldier");
        go.transform.position = new Vector3(x, 0, 0);
        AIBehaviour ai = go.AddComponent<AIBehaviour>();
        ai.Team = team;
        ai.Column = column;
        manager.AddToList(team, ai, go.transform);
        return ai;
    }

    [Fact]
    public void AIManagerSpreadsAttackersAndRemovesByGridCell()
    {
        AIManager manager = new GameObject("Manager").AddComponent<AIManager>();
        // Far (column 1, x 10) is added before near (column 0, x 5), yet team B's list reads near
        // then far.
        AIBehaviour attacker = Soldier(manager, Teams.TeamA, 0, 0);
        AIBehaviour second = Soldier(manager, Teams.TeamA, 1, 0);
        AIBehaviour far = Soldier(manager, Teams.TeamB, 1, 10);
        AIBehaviour near = Soldier(manager, Teams.TeamB, 0, 5);
        Assert.Equal(new[] { near, far }, manager.TeamB_AI.Select(x => x.AI));
        // From x 0 near is chosen at distance 5 and records attacker as its attacker; the second
        // attacker gets far although near is closer, so attackers are spread over targets.
        Assert.Same(near.transform, manager.FindNearestTarget(attacker.transform, Teams.TeamA, attacker));
        Assert.Equal((near, 1), (attacker.TargetAI, near.CurrentAttackers));
        Assert.Same(attacker, Assert.Single(near.AIAttackers));
        Assert.Same(far.transform, manager.FindNearestTarget(second.transform, Teams.TeamA, second));
        // DecreaseAttacker drops both the count and the list entry back to 0.
        manager.DecreaseAttacker(attacker, near);
        Assert.Equal((0, 0), (near.CurrentAttackers, near.AIAttackers.Count));
        // A third soldier shares far's column 1; removing an unregistered object that only carries
        // Column 1 takes out both column-1 entries, leaving near alone while team A keeps its two.
        Soldier(manager, Teams.TeamB, 1, 12);
        AIBehaviour sameCell = new GameObject("Other").AddComponent<AIBehaviour>();
        sameCell.Column = 1;
        manager.RemoveFromList(Teams.TeamB, sameCell);
        Assert.Same(near, Assert.Single(manager.TeamB_AI).AI);
        Assert.Equal(2, manager.TeamA_AI.Count);
    }
}
