using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Canvas-side fish UI from the "FishScore" pool: the floating score of a caught fish, the
    /// speech bubble of a talking fish and the status panel of a farm fish.
    /// </summary>
    public class FishScoreMgr : PoolSpawnMgr<FishScoreMgr>
    {
        // A floating score rises for this long, then goes back to the pool.
        public float scoreLifeTime = 1.2f;

        protected override string PoolName { get { return "FishScore"; } }

        /// <summary>
        /// Shows "+score" at a canvas position; the local seat uses its own prefab, and a tinder
        /// drop shows the HuoZhong mark.
        /// </summary>
        public void CreateFishScore(int seatId, Vector3 canvasPos, long score, bool hasHuoZhong = false)
        {
            bool mine = NetObjMgr.Instance.GetMainRole() != null && seatId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0);
            Transform tf = Spawn(mine ? "MyFishScore" : "FishScore");
            tf.localPosition = canvasPos;
            tf.GetComponentInChildren<Text>().text = "+" + score;
            Utilss.SetActive(tf.Find("HuoZhong"), hasHuoZhong);
            StartCoroutine(RiseAndDespawn(tf));
        }

        IEnumerator RiseAndDespawn(Transform tf)
        {
            float time = 0;
            Vector3 start = tf.localPosition;
            while (time < scoreLifeTime)
            {
                yield return null;
                time += Time.deltaTime;
                tf.localPosition = start + new Vector3(0, 60 * Mathf.Min(1, time / scoreLifeTime), 0);
            }
            DespawnPrefab(tf);
        }

        public Transform CreateFishSpeak()
        {
            return Spawn("FishSpeak");
        }

        public Transform CreatefarmFishStatus()
        {
            return Spawn("FarmFishStatus");
        }

        public void DespawnPrefab(Transform tf)
        {
            if (tf != null && tf.gameObject.activeSelf)
            {
                pool.Despawn(tf);
            }
        }
    }
}
