using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Speech bubble above a talking fish (pooled by FishScoreMgr); shows one line in its Text child.
    /// </summary>
    public class FishSpeak : MonoBehaviour
    {
        public void initData(string content)
        {
            Text text = GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = content;
            }
            gameObject.SetActive(true);
        }
    }
}
