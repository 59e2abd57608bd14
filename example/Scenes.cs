// The engine's part of the game's start: the objects that its scenes and prefabs would hold, built in
// code with only what the scripts look up or bind. The tests build the game through here too.
using System.Collections.Generic;
using BrireLio.EasyMonetizer;
using BrireLio.GameDevKit;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The roster name appears in the database asset given to GameMeta and in every unit prefab
    /// path, so Prefab(index) finds only what Unit registered under this same name.
    /// </summary>
    public const string Roster = "WWII";

    //-----Start-----
    /// <summary>
    /// What launching the game does: the project's layers, the prefabs, the scenes, the objects
    /// that live across scenes, then the menu.
    /// </summary>
    public static void Start()
    {
        // Layers come first because AIBehaviour.Start looks up a layer by its team's name, TeamA
        // or TeamB.
        Engine.Layers["TeamA"] = 10;
        Engine.Layers["TeamB"] = 11;
        // One bullet is passed to every unit, but only the PROJECTILE_CUSTOM ones, 2 and 4, keep
        // it. It is a trigger sphere of radius 0.2 with a rigidbody, so it reports what it
        // overlaps instead of colliding.
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<ProjectileBullet>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().isTrigger = true;
        bullet.GetComponent<SphereCollider>().radius = 0.2f;
        // Indices 1 to 4 are the roster's character numbers; the weapon kind decides which weapon
        // script and fields Unit sets up.
        Unit(1, AIWeapon.Weapons.MELEE, bullet);
        Unit(2, AIWeapon.Weapons.PROJECTILE_CUSTOM, bullet);
        Unit(3, AIWeapon.Weapons.PROJECTILE_PREDEFINED, bullet);
        Unit(4, AIWeapon.Weapons.PROJECTILE_CUSTOM, bullet);

        // Each scene is registered with the method that builds it. The menu is just an empty Menu
        // object, and a play line goes from there straight to Placement.
        Engine.RegisterScene("PlayerSelection", () => new GameObject("Menu"));
        Engine.RegisterScene("Placement", Placement);
        Engine.RegisterScene("Battle", Battle);

        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("GameMeta").AddComponent<GameMeta>().CharactersData.Add(Resources.Load<TextAsset>("Database/" + Roster));

        // Built inactive, so the controller's start-up code, which Unity holds back until
        // activation, runs only once the audio source and the three clips are assigned.
        GameObject sfx = new GameObject("SFX");
        sfx.SetActive(false);
        SFXController sounds = sfx.AddComponent<SFXController>();
        sounds.Audio = sfx.AddComponent<AudioSource>();
        sounds.VictorySound = new AudioClip { name = "Victory" };
        sounds.DefeatSound = new AudioClip { name = "Defeat" };
        sounds.CoinsSound = new AudioClip { name = "Coins" };
        sfx.SetActive(true);

        // Same pattern as the sound object. The fade image starts black and fully transparent, so
        // the screen stays visible until a FadeIn raises the alpha.
        GameObject fader = new GameObject("Fader");
        fader.SetActive(false);
        fader.AddComponent<Fader>().FadeImage = Child(fader, "Fade").AddComponent<Image>();
        fader.GetComponent<Fader>().FadeImage.color = new Color(0, 0, 0, 0);
        fader.SetActive(true);

        new GameObject("EasyMonetizer").AddComponent<EasyMonetizer>();
        // One 0.02 s step lets the menu scene come up before the first typed line is read.
        SceneManager.LoadScene("PlayerSelection");
        Engine.Step(0.02f);
    }

    /// <summary>
    /// A unit prefab registered where GameMeta looks for the roster character of this index.
    /// </summary>
    static void Unit(int index, AIWeapon.Weapons kind, GameObject bullet)
    {
        GameObject unit = Engine.Prefab(index.ToString());
        // Each unit carries what AIBehaviour.Start fetches: a Renderer for the team colour,
        // AIMovement for speed, and AIWeapon for damage and tags.
        unit.AddComponent<SphereCollider>();
        unit.AddComponent<Renderer>();
        unit.AddComponent<AudioSource>();
        unit.AddComponent<AIBehaviour>();
        unit.AddComponent<AIMovement>();
        AIWeapon weapon = unit.AddComponent<AIWeapon>();
        weapon.WeaponType = kind;
        // The Point child sits one unit ahead on the weapon's local z axis. Melee uses it as the
        // hit point, and custom projectiles use it as the muzzle.
        GameObject gun = Child(unit, "Weapon");
        GameObject point = Child(gun, "Point");
        point.transform.localPosition = new Vector3(0, 0, 1);
        switch (kind)
        {
            case AIWeapon.Weapons.MELEE:
                gun.AddComponent<MeleeWeapon>();
                weapon.MeleePoints = new[] { point.transform };
                break;
            case AIWeapon.Weapons.PROJECTILE_CUSTOM:
                gun.AddComponent<ProjectileWeapon>();
                weapon.WeaponOrigin = point.transform;
                weapon.BulletPrefab = bullet;
                weapon.Force = 1500f;
                break;
            // The launcher gets no origin or bullet, only a 2 s AttackDelay, which
            // AIBehaviour.Update uses as the least time between shots.
            case AIWeapon.Weapons.PROJECTILE_PREDEFINED:
                gun.AddComponent<WeaponLauncher>();
                weapon.AttackDelay = 2f;
                break;
        }
        // A unit is registered at Database/WWII/<index>/Prefab/<index>: index 3 lands at
        // Database/WWII/3/Prefab/3, the same path that Prefab(3), and so Level, loads.
        Engine.RegisterResource("Database/" + Roster + "/" + index + "/Prefab/" + index, unit);
    }

    public static GameObject Prefab(int index)
    {
        return Resources.Load<GameObject>("Database/" + Roster + "/" + index + "/Prefab/" + index);
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    //-----Placement-----
    static void Placement()
    {
        // The canvas stays inactive while BattleUI, LevelManager, BattlePlacement and
        // RewardedVideo get their fields, so their start-up code, held back until the canvas is
        // activated below, finds them filled.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.SetActive(false);
        BattleUI ui = canvas.AddComponent<BattleUI>();
        ui.LM = canvas.AddComponent<LevelManager>();
        // Levels in order: 400 gems against team B's soldier 2; 500 against soldiers 1, 2 and 3;
        // 600 against soldiers 2, 3 and 4.
        ui.LM.Levels = new[] { Level(400, 2, 1), Level(500, 1, 2, 3), Level(600, 2, 3, 4) };

        GameObject single = Child(canvas, "SinglePlayer", false);
        ui.SinglePlayerObj = single;
        ui.LevelNumber = Child<Text>(single, "LevelNumber");
        ui.GemsAmount = Child<Text>(single, "Gems");
        ui.GemsFill = Child<Image>(single, "GemsFill");

        GameObject multi = Child(canvas, "MultiPlayer", false);
        ui.MultiPlayerObj = multi;
        ui.PlayerOneGems = Child<Text>(multi, "PlayerOneGems");
        ui.PlayerOneGemsFill = Child<Image>(multi, "PlayerOneGemsFill");
        ui.PlayerTwoGems = Child<Text>(multi, "PlayerTwoGems");
        ui.PlayerTwoGemsFill = Child<Image>(multi, "PlayerTwoGemsFill");
        // The gems limit panel starts hidden and its Set button starts not interactable, so a
        // click line on Set is refused until something enables the button.
        ui.GemsLimitPanel = Child(multi, "GemsLimitPanel", false);
        ui.GemsAmountField = Child<InputField>(ui.GemsLimitPanel, "GemsInput");
        ui.SetButton = Child<Button>(ui.GemsLimitPanel, "Set");
        ui.SetButton.interactable = false;

        GameObject sandbox = Child(canvas, "Sandbox", false);
        ui.SandboxObj = sandbox;
        ui.PlayerYouBtn = Child<Image>(sandbox, "PlayerYou");
        ui.PlayerYouGems = Child<Text>(sandbox, "PlayerYouGems");
        ui.PlayeAIBtn = Child<Image>(sandbox, "PlayerAI");
        ui.PlayerAIGems = Child<Text>(sandbox, "PlayerAIGems");

        ui.CharacterPurchasePanel = Child(canvas, "PurchasePanel", false);
        ui.CharacterPrice = Child<Text>(ui.CharacterPurchasePanel, "Price");
        // Confirm, StartButton and the other buttons get no listener here. A click line finds its
        // handler by searching the scripts on the button and its parents, such as BattleUI on the
        // canvas.
        Child<Button>(ui.CharacterPurchasePanel, "Confirm");
        ui.NotEnoughCoins = Child(canvas, "NotEnoughCoins", false);
        ui.StoreCoins = Child<Text>(canvas, "Coins");
        Child<Button>(canvas, "StartButton");

        GameObject placement = Child(canvas, "Placement");
        BattlePlacement bp = placement.AddComponent<BattlePlacement>();
        ui.BP = bp;
        bp.Rows = 3;
        bp.Columns = 3;
        bp.TotalAGems = 500;
        bp.TotalBGems = 500;
        bp.GridA = Child<GridLayoutGroup>(placement, "GridA").transform;
        bp.GridB = Child<GridLayoutGroup>(placement, "GridB").transform;
        bp.CharacterTypeSelecter = Child<Dropdown>(placement, "CharacterType");
        bp.CharactersPanel = (RectTransform)Child(placement, "Characters").transform;
        bp.ButtonHighlight = Child(placement, "Highlight", false);
        bp.UICell = UICell();
        bp.CharacterButton = CharacterButton();

        GameObject rewards = Child(canvas, "Rewards");
        RewardedVideo video = rewards.AddComponent<RewardedVideo>();
        video.RewardButton = Child<Button>(rewards, "Watch");
        video.RewardPanel = Child(rewards, "RewardPanel", false);
        video.Coins = ui.StoreCoins;

        canvas.SetActive(true);
        // Cells are named after the canvas is activated, once BattlePlacement's start-up has had
        // its run. The cell at row 1, column 2 of grid A becomes A_1_2, a name that click lines
        // can target.
        Name(bp.GridA_Cells, "A");
        Name(bp.GridB_Cells, "B");
    }

    static LevelManager.Level Level(int gems, params int[] soldiers)
    {
        LevelManager.Level level = new LevelManager.Level { TotalGems = gems };
        // Each soldier goes to row 0 of team B, in the next column: Level(500, 1, 2, 3) puts
        // prefab 1 at column 0, prefab 2 at column 1 and prefab 3 at column 2.
        for (int i = 0; i < soldiers.Length; i++)
        {
            level.TeamB.Add(new CellProperties { RowIndex = 0, ColumnIndex = i, ObjPrefab = Prefab(soldiers[i]) });
        }
        return level;
    }

    static void Name(List<UIGridCell> cells, string grid)
    {
        foreach (UIGridCell cell in cells)
        {
            cell.name = grid + "_" + cell.Cell_Grid.RowIndex + "_" + cell.Cell_Grid.ColumnIndex;
        }
    }

    static GameObject UICell()
    {
        GameObject cell = Engine.Prefab("UICell");
        cell.AddComponent<Button>();
        UIGridCell grid = cell.AddComponent<UIGridCell>();
        grid.Icon = Child<Image>(cell, "Icon");
        // The icon starts disabled, so an empty cell draws no icon and Show prints no fill for it.
        grid.Icon.enabled = false;
        return cell;
    }

    /// <summary>
    /// The children are named so that a path such as Sniper/LockedState/Buy reaches the buy button
    /// once Label has renamed the button after its character.
    /// </summary>
    static GameObject CharacterButton()
    {
        GameObject button = Engine.Prefab("CharacterButton");
        button.AddComponent<Button>();
        CharacterButton character = button.AddComponent<CharacterButton>();
        character.Name = Child<Text>(button, "Name");
        character.Gems = Child<Text>(button, "Gems");
        character.HP = Child<Image>(button, "HP");
        character.Damage = Child<Image>(button, "Damage");
        character.Speed = Child<Image>(button, "Speed");
        character.Accuracy = Child<Image>(button, "Accuracy");
        character.Icon = Child<Image>(button, "Icon");
        character.LockedState = Child(button, "LockedState");
        character.RequiredLevel = Child<Text>(character.LockedState, "RequiredLevel");
        character.Price = Child<Text>(character.LockedState, "Price");
        Child<Button>(character.LockedState, "Buy");
        return button;
    }

    //-----Battle-----
    static void Battle()
    {
        GameObject root = new GameObject("Battle");
        root.SetActive(false);
        root.AddComponent<AIManager>();
        // Team colours are stored on AIManager; AIBehaviour.Start asks the manager for its team's
        // colour to paint each unit.
        root.GetComponent<AIManager>().TeamAColor = new Color(0.2f, 0.4f, 1f);
        root.GetComponent<AIManager>().TeamBColor = new Color(1f, 0.25f, 0.2f);
        root.AddComponent<GDK_Demo>();

        MatrixGrid grid = root.AddComponent<MatrixGrid>();
        grid.Rows = 3;
        grid.Columns = 3;
        grid.Cell = Engine.Prefab("Cell");
        grid.Cell.AddComponent<GridCell>();
        // Cells face local -x, so team B's grid is turned round 30 units away on that side.
        grid.TeamA_T = Child(root, "TeamA Grid").transform;
        grid.TeamB_T = Child(root, "TeamB Grid").transform;
        grid.TeamB_T.position = new Vector3(-30, 0, 10);
        grid.TeamB_T.rotation = Quaternion.Euler(0, 180, 0);
        grid.TeamA_Parent = Child(root, "TeamA: Objects").transform;
        grid.TeamB_Parent = Child(root, "TeamB: Objects").transform;

        grid.TeamAProgress = Child<EnergyBar>(root, "TeamAProgress");
        grid.TeamBProgress = Child<EnergyBar>(root, "TeamBProgress");
        grid.TeamAName = Child<Text>(root, "TeamAName");
        grid.TeamBName = Child<Text>(root, "TeamBName");
        grid.BattleStatusPanel = Child(root, "StatusPanel", false);
        grid.BattleStatusText = Child<Text>(grid.BattleStatusPanel, "Status");
        grid.TotalSoldiers = Child<Text>(grid.BattleStatusPanel, "TotalSoldiers");
        grid.TotalKills = Child<Text>(grid.BattleStatusPanel, "TotalKills");

        GameObject controller = Child(root, "GameController");
        controller.tag = "GameController";
        AudioSource music = controller.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "BattleMusic" };
        controller.AddComponent<GameController>().Music = music;

        root.SetActive(true);
        // Music starts only after the root is active, since an AudioSource on an inactive object
        // doesn't play.
        music.Play();
    }
}
