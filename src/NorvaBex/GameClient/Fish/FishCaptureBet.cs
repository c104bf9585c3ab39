using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Capture-bet popup spawned by FishActionMgr: shows "x{bet}", runs the caller's action when it
    /// has been shown, then returns itself to the pool.
    /// </summary>
    public class FishCaptureBet : MonoBehaviour
    {
        public float showTime = 1.5f;

        public void StartPlay(int bet, Action action)
        {
            Text text = GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = "x" + bet;
            }
            StartCoroutine(Play(action));
        }

        IEnumerator Play(Action action)
        {
            yield return new WaitForSeconds(showTime);
            if (action != null)
            {
                action();
            }
            FishActionMgr.Get().Despawn(transform);
        }
    }
}
