/*
 * Builds the runtime list of character definitions from XML text assets and from the saved
 * progress in SaveData. InitializeMeta parses every asset and adds characters not yet saved to
 * SaveData.Instance.Characters. It then rebuilds GameCharacters from the saved entries, so stored
 * unlock flags win over freshly computed ones. A single persistent instance is kept across scenes,
 * and UnlockCharactersOnLevelUpdate refreshes unlock flags when the level changes before
 * rebuilding again.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using HutongGames.PlayMaker;
using BrireLio.GameDevKit;
using UnityEngine;

/// <summary>
/// Plain data for one character; CharacterType together with Index identifies it in the saved list.
/// </summary>
[System.Serializable]
public class CharactersMeta
{
    public string Name;
    public int Index;
    public int Gems;
    public int Price;
    public int HP;
    public int Damage;
    public int Speed;
    public int Accuracy;
    public Sprite Icon;
    public GameObject Prefab;
    public int RequiredLevel;
    public int CharacterType;
    public bool isUnlocked;
    public CharactersMeta(string name, int index, int gems, int price, int hp, int damage, int speed, int accuracy, Sprite icon, GameObject prefab, int requiredlevel, int type, bool unlocked)
    {
        Index = index;
        Name = name;
        Gems = gems;
        Price = price;
        HP = hp;
        Damage = damage;
        Speed = speed;
        Accuracy = accuracy;
        Icon = icon;
        Prefab = prefab;
        RequiredLevel = requiredlevel;
        CharacterType = type;
        isUnlocked = unlocked;
    }
}

public class GameMeta : MonoBehaviour
{
    public static GameMeta Instance
    {
        get;
        private set;
    }

    //------------------------------------------Inspector Info-------------------------------------------------------
    [Header("Character Meta", order = 1)]
    public List<CharactersMeta> GameCharacters = new List<CharactersMeta>();
    public int CharacterTypes;
    //-----------------------Insert New Character Types Here---------------------
    [Header("WWII", order = 2)]
    public List<TextAsset> CharactersData = new List<TextAsset>();

    /// <summary>
    /// A second copy is destroyed immediately, so Instance keeps pointing at the first, which
    /// survives scene loads.
    /// </summary>
    private void Awake()
    {
        //Singleton Pattern
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        CharacterTypes = CharactersData.Count;
        // InitializeMeta is invoked by name two seconds after Start, so the string must match the
        // method name.
        Invoke("InitializeMeta", 2f);
    }

    public void InitializeMeta()
    {
        // First pass: parse each asset and save any new characters; the list built here is only
        // scratch and is cleared below.
        GameCharacters.Clear();
        GameCharacters.TrimExcess();
        for (int i = 0; i < CharactersData.Count; i++)
        {
            CacheCharacterData(CharactersData[i], CharactersData[i].name);
        }
        
        GameCharacters.Clear();
        GameCharacters.TrimExcess();
        for (int i = 0; i < CharactersData.Count; i++)
        {
            // Second pass: the type id passed is the asset's position plus one, so the first asset
            // in CharactersData reads saved characters of type 1 and loads their resources from
            // that asset's folder.
            RegenerateList(CharactersData[i].name, i + 1);
        }
    }

    private void CacheCharacterData(TextAsset File, string Identifier)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        // XmlResolver is null, so no external resources are fetched while parsing.
        xmlDoc.LoadXml(File.text);

        // The last top-level node is taken as the container; each of its children must have all
        // ten elements, since a missing one fails with a null reference, and int.Parse throws on
        // non-numeric text.
        XmlNode GameDataFile = xmlDoc.LastChild;
        for (int i = 0; i < GameDataFile.ChildNodes.Count; i++)
        {
            XmlNode CharacterData = GameDataFile.ChildNodes[i];
            string Name = CharacterData["name"].InnerText;
            string Index = CharacterData["index"].InnerText;
            string Gems = CharacterData["gems"].InnerText;
            string Price = CharacterData["price"].InnerText;
            string HP = CharacterData["hp"].InnerText;
            string Damage = CharacterData["damage"].InnerText;
            string Speed = CharacterData["speed"].InnerText;
            string Accuracy = CharacterData["accuracy"].InnerText;
            string RequiredLevel = CharacterData["requiredlevel"].InnerText;
            string CharacterType = CharacterData["type"].InnerText;

            bool Unlocked;
            // Unlocked once the saved level has reached RequiredLevel; this only matters for
            // characters new to the save, since saved flags are used afterwards.
            if (SaveData.Instance.Level >= int.Parse(RequiredLevel))
            {
                Unlocked = true;
            }
            else
            {
                Unlocked = false;
            }

            // Icon and prefab are loaded from Resources by folder convention: for an asset named
            // Set and index 3, the icon path is Database/Set/3/Icon/3.
            GameCharacters.Add(new CharactersMeta(Name, int.Parse(Index), int.Parse(Gems), int.Parse(Price), int.Parse(HP), int.Parse(Damage), int.Parse(Speed), int.Parse(Accuracy),
                Resources.Load<Sprite>("Database/" + Identifier + "/" + Index + "/Icon/" + Index), Resources.Load<GameObject>("Database/" + Identifier + "/" + Index + "/Prefab/" + Index), int.Parse(RequiredLevel), int.Parse(CharacterType), Unlocked));
        }
        // Ordered by type so that new characters reach the save grouped by type.
        GameCharacters = GameCharacters.OrderBy(x => x.CharacterType).ToList();

        for (int i = 0; i < GameCharacters.Count; i++)
        {
            AddToDatabase(GameCharacters[i]);
        }
    }

    //Regenerate Game Characters List with Saved CharactersMeta
    private void RegenerateList(string Identifier, int typeID)
    {
        for (int i = 0; i < SaveData.Instance.Characters.Count; i++)
        {
            // Only saved entries of this type are taken, so the rebuilt list is grouped by type in
            // CharactersData order and keeps each entry's saved isUnlocked.
            if (SaveData.Instance.Characters[i].CharacterType == typeID)
            {
                string Name = SaveData.Instance.Characters[i].Name;
                int Index = SaveData.Instance.Characters[i].Index;
                int Gems = SaveData.Instance.Characters[i].Gems;
                int Price = SaveData.Instance.Characters[i].Price;
                int HP = SaveData.Instance.Characters[i].HP;
                int Damage = SaveData.Instance.Characters[i].Damage;
                int Speed = SaveData.Instance.Characters[i].Speed;
                int Accuracy = SaveData.Instance.Characters[i].Accuracy;
                int RequiredLevel = SaveData.Instance.Characters[i].RequiredLevel;
                int CharacterType = SaveData.Instance.Characters[i].CharacterType;
                Sprite Icon = Resources.Load<Sprite>("Database/" + Identifier + "/" + Index + "/Icon/" + Index);
                GameObject Prefab = Resources.Load<GameObject>("Database/" + Identifier + "/" + Index + "/Prefab/" + Index);

                GameCharacters.Add(new CharactersMeta(Name, Index, Gems, Price, HP, Damage, Speed, Accuracy, Icon, Prefab, RequiredLevel, CharacterType, SaveData.Instance.Characters[i].isUnlocked));
            }
        }
    }
    //--------------------------------------------------------------------------------------------------------
    private void AddToDatabase(CharactersMeta Character)
    {
        //CharacterMeta Functions
        if (!CheckforDuplication(Character))
        {
            SaveData.Instance.Characters.Add(Character);
            Debug.Log("New Characters Added !");
            SaveLoad.SaveProgress();
        }
    }

    private bool CheckforDuplication(CharactersMeta Character)
    {
        // A character counts as present when a saved entry has the same CharacterType and Index;
        // its other fields may differ and are not updated.
        return SaveData.Instance.Characters.Any(x => x.CharacterType == Character.CharacterType && x.Index == Character.Index);
    }
    //-----------------------------------Unlocking Characters ON Level Check--------------------------------------------
    //Check on Level Up to Unlock
    //GameManager.TaskComplete calls this at the 'On Level Up' Event
    public void UnlockCharactersOnLevelUpdate()
    {
        for (int i = 0; i < SaveData.Instance.Characters.Count; i++)
        {
            // Flags are only ever set to true here, never cleared.
            if(SaveData.Instance.Level >= SaveData.Instance.Characters[i].RequiredLevel)
            {
                SaveData.Instance.Characters[i].isUnlocked = true;
            }
        }
        // Rebuilding makes GameCharacters carry the new flags, since it copies them from the saved
        // entries.
        InitializeMeta();
        SaveLoad.SaveProgress();
    }
}
