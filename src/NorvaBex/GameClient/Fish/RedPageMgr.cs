using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Drop rewards on the canvas from the "RedPagePool": the DropAwardPanel for valuable items of
    /// the local seat, and the gold rain for big pool wins.
    /// </summary>
    public class RedPageMgr : PoolSpawnMgr<RedPageMgr>
    {
        public float rainTime = 2f;

        protected override string PoolName { get { return "RedPagePool"; } }

        /// <summary>
        /// The panel shows the items, flies them to the seat and despawns itself.
        /// </summary>
        public void SpawnDropAwardPanel(int count, string itemName, int seatId)
        {
            Transform panel = Spawn("DropAwardPanel");
            panel.localPosition = Vector3.zero;
            panel.GetComponent<DropAwardPanel>().InitView(count, itemName, seatId);
        }

        /// <summary>
        /// Gold rain: rows x columns red pages, each with the icon and the gold, gone after rainTime.
        /// </summary>
        public void SpawnRedPage(long gold, string iconName, int rows, int columns)
        {
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    Transform page = Spawn("RedPage");
                    page.localPosition = new Vector3((c - (columns - 1) * 0.5f) * 200, (r - (rows - 1) * 0.5f) * 200, 0);
                    Image icon = page.GetComponentInChildren<Image>();
                    if (icon != null)
                    {
                        icon.sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/" + iconName + ".png");
                    }
                    Text text = page.GetComponentInChildren<Text>();
                    if (text != null)
                    {
                        text.text = gold.ToString();
                    }
                    DespawnAfter(page, rainTime);
                }
            }
        }
    }
}
