using DG.Tweening;
using PathologicalGames;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Same-type bomb chain: a bomb flies from the bomb fish to each fish of its type, arriving when
    /// that fish's DieBySameBomb pause (1.5 s) ends.
    /// </summary>
    public class SameBombMgr : MonoBehaviour
    {
        private static SameBombMgr instance;
        private SpawnPool bombPool;
        public float flyTime = 1.5f;

        public static SameBombMgr Get()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            bombPool = PoolManager.Pools["SameBomb"];
        }

        public void CreateSameBomb(Vector3 fromPos, FishBehaviour target)
        {
            Transform bomb = bombPool.Spawn(bombPool.prefabs["SameBomb"], bombPool.transform);
            bomb.position = fromPos;
            bomb.DOMove(target.transform.position, flyTime).OnComplete(() =>
            {
                bombPool.Despawn(bomb);
            });
        }
    }
}
