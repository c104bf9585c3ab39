using System.Collections;
using PathologicalGames;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Base of the scene managers that spawn from one named pool (looked up in Start) and give
    /// short-lived objects back to it after a time.
    /// </summary>
    public abstract class PoolSpawnMgr<T> : MB_Singleton<T> where T : PoolSpawnMgr<T>
    {
        protected SpawnPool pool;

        protected abstract string PoolName { get; }

        void Awake()
        {
            SetInstance((T)this);
        }

        void Start()
        {
            pool = PoolManager.Pools[PoolName];
        }

        protected Transform Spawn(string prefabName)
        {
            return pool.Spawn(pool.prefabs[prefabName], pool.transform);
        }

        protected void DespawnAfter(Transform tf, float seconds)
        {
            StartCoroutine(DespawnLater(tf, seconds));
        }

        IEnumerator DespawnLater(Transform tf, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            pool.Despawn(tf);
        }
    }
}
