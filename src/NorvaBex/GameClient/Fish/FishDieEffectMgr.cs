using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Short death effects at a dead fish's world position, from the "FishDieEffect" pool.
    /// </summary>
    public class FishDieEffectMgr : PoolSpawnMgr<FishDieEffectMgr>
    {
        public float lifeTime = 1.5f;

        protected override string PoolName { get { return "FishDieEffect"; } }

        // Tinder (火种) dropped by the fish.
        public void SpawnHuoZHongEffect(Vector3 pos)
        {
            SpawnAt("HuoZhongEffect", pos);
        }

        // Energy fish (能量鱼) death.
        public void SpawnFishDieEffect(Vector3 pos)
        {
            SpawnAt("FishDieEffect", pos);
        }

        // Dragon ball, dice and tinder fish burst like a bubble.
        public void SpawnQiPaoEffect(Vector3 pos)
        {
            SpawnAt("QiPaoEffect", pos);
        }

        private void SpawnAt(string prefabName, Vector3 pos)
        {
            Transform tf = Spawn(prefabName);
            tf.position = pos;
            DespawnAfter(tf, lifeTime);
        }
    }
}
