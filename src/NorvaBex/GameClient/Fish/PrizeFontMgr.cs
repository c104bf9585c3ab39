using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// The big prize number shown for the local player's large wins (bombs, skill kills), from the
    /// "PrizeFont" pool; a boss win uses the boss prefab.
    /// </summary>
    public class PrizeFontMgr : PoolSpawnMgr<PrizeFontMgr>
    {
        public float showTime = 2.5f;

        protected override string PoolName { get { return "PrizeFont"; } }

        public void CreatePrizeFont(int bet, bool hasBoss, int score)
        {
            Transform tf = Spawn(hasBoss ? "BossPrizeFont" : "PrizeFont");
            tf.localPosition = Vector3.zero;
            tf.Find("Score").GetComponent<Text>().text = score.ToString();
            Transform betTf = tf.Find("Bet");
            if (betTf != null)
            {
                // The bet line shows only when a bet is given.
                betTf.gameObject.SetActive(bet > 0);
                betTf.GetComponent<Text>().text = "x" + bet;
            }
            DespawnAfter(tf, showTime);
        }
    }
}
