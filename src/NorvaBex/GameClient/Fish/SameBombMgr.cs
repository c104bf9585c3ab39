using DG.Tweening;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Same-type bomb chain: a bomb flies from the bomb fish to each fish of its type, arriving when
    /// that fish's DieBySameBomb pause (1.5 s) ends.
    /// </summary>
    public class SameBombMgr : PoolSpawnMgr<SameBombMgr>
    {
        public float flyTime = 1.5f;

        protected override string PoolName { get { return "SameBomb"; } }

        public void CreateSameBomb(Vector3 fromPos, FishBehaviour target)
        {
            Transform bomb = Spawn("SameBomb");
            bomb.position = fromPos;
            bomb.DOMove(target.transform.position, flyTime).OnComplete(() =>
            {
                pool.Despawn(bomb);
            });
        }
    }
}
