// Stand-in for the PathologicalGames pool manager: pools by name, created on first use in the
// scene; Spawn reuses a despawned instance of the prefab, Despawn deactivates one.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                // An unknown name creates a new pool here, unlike PoolManager, whose indexer
                // throws KeyNotFoundException for a pool that does not exist.
                if (!pools.TryGetValue(poolName, out SpawnPool pool) || pool == null)
                {
                    pool = new GameObject(poolName).AddComponent<SpawnPool>();
                    pools[poolName] = pool;
                }
                return pool;
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<Transform, GameObject> prefabs = new Dictionary<Transform, GameObject>();

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            foreach (KeyValuePair<Transform, GameObject> instance in prefabs)
            {
                if (instance.Value == prefab && instance.Key != null && !instance.Key.gameObject.activeSelf)
                {
                    instance.Key.position = pos;
                    instance.Key.rotation = rot;
                    instance.Key.gameObject.SetActive(true);
                    return instance.Key;
                }
            }
            GameObject spawned = Instantiate(prefab, pos, rot);
            spawned.transform.SetParent(transform);
            prefabs[spawned.transform] = prefab;
            return spawned.transform;
        }

        public void Despawn(Transform instance)
        {
            instance.SendMessage("OnDespawned");
            instance.gameObject.SetActive(false);
        }
    }
}
