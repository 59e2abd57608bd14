/*
 * Serializable record of a grid cell's position and of the character stats, icon and prefab placed
 * there.
 */
using UnityEngine;

[System.Serializable]
public class CellProperties
{
    public int RowIndex;
    public int ColumnIndex;
    public int Gems;
    public int HP;
    public int Damage;
    public int Speed;
    public int Accuracy;
    public Sprite Icon;
    public GameObject ObjPrefab;
 
}
