using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Speech bubble (QiPaoMgr's "Qipao" prefab) that follows its fish and goes back to the pool
    /// once the fish dies or is despawned.
    /// </summary>
    public class QiPaoBehaviour : MonoBehaviour
    {
        public Vector3 offset = new Vector3(0, 1.5f, 0);
        private FishBehaviour fish;
        private int fishIndex;

        public void OnSpawn(FishBehaviour fish, string text, int sortingOrder)
        {
            this.fish = fish;
            fishIndex = fish.fishIndex;
            Text label = GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = text;
            }
            foreach (Renderer r in GetComponentsInChildren<Renderer>())
            {
                r.sortingOrder = sortingOrder;
            }
            transform.position = fish.transform.position + offset;
        }

        void Update()
        {
            if (fish == null)
            {
                return;
            }
            // A pooled fish may come back as another fish, so its id is checked too.
            if (!fish.gameObject.activeInHierarchy || fish.isDying || fish.isDead || fish.fishIndex != fishIndex)
            {
                fish = null;
                QiPaoMgr.Get().Despawn(this);
                return;
            }
            transform.position = fish.transform.position + offset;
        }
    }
}
