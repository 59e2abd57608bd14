/*
 * In game mode 1, fills the enemy cells of the current level with stats looked up from GameMeta by
 * prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireLio.GameDevKit;
public class LevelManager : MonoBehaviour {

    /// <summary>
    /// One level's layout: the TeamB cells to spawn and a gem total.
    /// </summary>
    [System.Serializable]
    public class Level
    {
        public int TotalGems;
        public List<CellProperties> TeamB = new List<CellProperties>();
    }
    //--------------------------------------------------------------------------------------------
    public Level[] Levels;
    //--------------------------------------------------------------------------------------------
    private void Start()
    {
        if(GameManager.Instance.GameMode == 1)
        {
            CacheCharactersMeta();
        }
    }

    private void CacheCharactersMeta()
    {
        // CurrentLevel counts from 1, so level 1 uses Levels[0].
        for (int k = 0; k < Levels[GameManager.Instance.CurrentLevel - 1].TeamB.Count; k++)
        {
            GetCharacterInfo(Levels[GameManager.Instance.CurrentLevel - 1].TeamB[k]);
        }
    }

    public void GetCharacterInfo(CellProperties Character)
    {
        // Matched by prefab reference; when no character matches, Find returns null.
        CharactersMeta META = GameMeta.Instance.GameCharacters.Find(i => i.Prefab == Character.ObjPrefab);
        Character.HP = META.HP;
        Character.Accuracy = META.Accuracy;
        Character.Damage = META.Damage;
        Character.Speed = META.Speed;
    }
}
