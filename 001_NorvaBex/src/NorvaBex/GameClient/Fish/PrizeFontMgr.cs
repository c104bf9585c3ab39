using System.Collections;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// The big prize number shown for the local player's large wins (bombs, skill kills), from the
    /// "PrizeFont" pool; a boss win uses the boss prefab.
    /// </summary>
    public class PrizeFontMgr : MonoBehaviour
    {
        private static PrizeFontMgr instance;
        private SpawnPool prizePool;
        public float showTime = 2.5f;

        public static PrizeFontMgr Get()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            prizePool = PoolManager.Pools["PrizeFont"];
        }

        public void CreatePrizeFont(int bet, bool hasBoss, int score)
        {
            Transform tf = prizePool.Spawn(prizePool.prefabs[hasBoss ? "BossPrizeFont" : "PrizeFont"], prizePool.transform);
            tf.localPosition = Vector3.zero;
            tf.Find("Score").GetComponent<Text>().text = score.ToString();
            Transform betTf = tf.Find("Bet");
            if (betTf != null)
            {
                // The bet line shows only when a bet is given.
                betTf.gameObject.SetActive(bet > 0);
                betTf.GetComponent<Text>().text = "x" + bet;
            }
            StartCoroutine(DespawnLater(tf));
        }

        IEnumerator DespawnLater(Transform tf)
        {
            yield return new WaitForSeconds(showTime);
            prizePool.Despawn(tf);
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
