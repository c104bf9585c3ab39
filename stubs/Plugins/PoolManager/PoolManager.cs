// Stands in for PoolManager (PathologicalGames): named spawn pools that reuse despawned instances and send OnSpawned/OnDespawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        // Every SpawnPool registers itself here by its pool name when it wakes.
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        // Set as the scene would: the pool's name (the object's name when empty) and its prefab pools.
        public string poolName = "";
        public List<PrefabPool> perPrefabPoolOptions = new List<PrefabPool>();

        // Prefabs by name; a missing name throws.
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        private void Awake()
        {
            if (poolName == "")
            {
                poolName = name;
            }
            PoolManager.Pools[poolName] = this;
            foreach (var pool in perPrefabPoolOptions)
            {
                prefabs[pool.prefab.name] = pool.prefab;
            }
        }

        private void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var pool) && pool == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        public PrefabPool GetPrefabPool(Transform prefab)
        {
            return perPrefabPoolOptions.Find(p => p.prefab == prefab);
        }

        // Reuses a despawned instance or makes a new one; a prefab not seen before gets its own prefab pool.
        // At the limit, FIFO despawns the oldest instance to reuse it, otherwise nothing is spawned.
        public Transform Spawn(Transform prefab, Transform parent)
        {
            var pool = GetPrefabPool(prefab);
            if (pool == null)
            {
                pool = new PrefabPool(prefab);
                perPrefabPoolOptions.Add(pool);
                prefabs[prefab.name] = prefab;
            }
            pool.spawned.RemoveAll(t => t == null);
            pool.despawned.RemoveAll(t => t == null);
            if (pool.despawned.Count == 0 && pool.limitInstances && pool.spawned.Count >= pool.limitAmount)
            {
                if (!pool.limitFIFO || pool.spawned.Count == 0)
                {
                    return null;
                }
                Despawn(pool.spawned[0]);
            }
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else
            {
                inst = Instantiate(prefab);
                inst.name = prefab.name + (pool.spawned.Count + pool.despawned.Count + 1).ToString("000");
            }
            inst.SetParent(parent != null ? parent : transform, false);
            inst.localPosition = prefab.localPosition;
            inst.localRotation = prefab.localRotation;
            inst.localScale = prefab.localScale;
            pool.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        // Deactivates an instance of this pool and keeps it for reuse.
        public void Despawn(Transform instance)
        {
            foreach (var pool in perPrefabPoolOptions)
            {
                if (pool.spawned.Remove(instance))
                {
                    pool.despawned.Add(instance);
                    instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
                    instance.gameObject.SetActive(false);
                    instance.SetParent(transform, false);
                    return;
                }
            }
            Debug.LogWarning(poolName + ": " + instance.name + " was not spawned by this pool");
        }

        public void DespawnAll()
        {
            foreach (var pool in perPrefabPoolOptions)
            {
                foreach (var inst in pool.spawned.ToArray())
                {
                    Despawn(inst);
                }
            }
        }
    }

    // The instances of one prefab, with an optional cap on how many are spawned at once.
    public class PrefabPool
    {
        public Transform prefab;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }
}
