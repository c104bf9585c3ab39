using System.Collections;
using PathologicalGames;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Short death effects at a dead fish's world position, from the "FishDieEffect" pool.
    /// </summary>
    public class FishDieEffectMgr : MonoBehaviour
    {
        private static FishDieEffectMgr instance;
        private SpawnPool effectPool;
        public float lifeTime = 1.5f;

        public static FishDieEffectMgr Get()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            effectPool = PoolManager.Pools["FishDieEffect"];
        }

        // Tinder (火种) dropped by the fish.
        public void SpawnHuoZHongEffect(Vector3 pos)
        {
            Spawn("HuoZhongEffect", pos);
        }

        // Energy fish (能量鱼) death.
        public void SpawnFishDieEffect(Vector3 pos)
        {
            Spawn("FishDieEffect", pos);
        }

        // Dragon ball, dice and tinder fish burst like a bubble.
        public void SpawnQiPaoEffect(Vector3 pos)
        {
            Spawn("QiPaoEffect", pos);
        }

        private void Spawn(string prefabName, Vector3 pos)
        {
            Transform tf = effectPool.Spawn(effectPool.prefabs[prefabName], effectPool.transform);
            tf.position = pos;
            StartCoroutine(DespawnLater(tf));
        }

        IEnumerator DespawnLater(Transform tf)
        {
            yield return new WaitForSeconds(lifeTime);
            effectPool.Despawn(tf);
        }
    }
}
