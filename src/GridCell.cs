/*
 * Places a character prefab on this grid cell and copies the cell's coordinates and stats onto the
 * spawned unit's AIBehaviour.
 */
using UnityEngine;
using BrireLio.GameDevKit;
using HWRWeaponSystem;
public class GridCell : MonoBehaviour
{
    //--------------------------------------------Inspector Info--------------------------------------------------
    public CellProperties Cell_Grid;
    public void CacheMatrix(int x, int y)
    {
        Cell_Grid.RowIndex = x;
        Cell_Grid.ColumnIndex = y;
    }

    public void SpawnObject(CellProperties Obj, Transform Parent)
    {
        // The spawned object takes this cell's position and rotation, and the prefab must carry an
        // AIBehaviour.
        GameObject Spawned = Instantiate(Obj.ObjPrefab, transform.position, Quaternion.identity);
        Spawned.transform.SetParent(Parent);
        Spawned.transform.rotation = transform.rotation;

        AIBehaviour SpawnedAI = Spawned.GetComponent<AIBehaviour>();
        SpawnedAI.Row = Cell_Grid.RowIndex;
        SpawnedAI.Column = Cell_Grid.ColumnIndex;
        SpawnedAI.MoveSpeed = Obj.Speed;
        SpawnedAI.HP = Obj.HP;
        SpawnedAI.Damage = Obj.Damage;
        // Accuracy is used as the unit's attack range.
        SpawnedAI.AttackRange = Obj.Accuracy;

        // The team comes from the exact parent name; any other name leaves the prefab's team
        // unchanged.
        if (Parent.name == "TeamA: Objects")
        {
            SpawnedAI.Team = Teams.TeamA;
        }
        else if (Parent.name == "TeamB: Objects")
        {
            SpawnedAI.Team = Teams.TeamB;
        }
    }
	//-------------------------------------------------------------------------------------------------------
}
