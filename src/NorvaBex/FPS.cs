using UnityEngine;
using UnityEngine.UI;
using NorvaBex.GameClient;

namespace NorvaBex
{
    public class FPS : MonoBehaviour
    {
        private Text fpsText;
        private float updateInterval = 0.5f;
        private float accum = 0;
        private int frames = 0;
        private float timeleft;
        void Start()
        {
            fpsText = GetComponent<Text>();
            if (fpsText == null)
            {
                // Without a Text the component disables itself and never registers with
                // UpdateManager.
                enabled = false;
                return;
            }
            timeleft = updateInterval;
            Singleton<UpdateManager>.GetInstance().AddHandler(DoUpdate, this);
        }

        void DoUpdate()
        {
            timeleft -= Time.unscaledDeltaTime;
            // Each frame adds its instantaneous rate in real time, e.g. a 0.02 s frame adds 50,
            // also while paused at timeScale 0; the average is taken over about 0.5 s.
            accum += (1f / Time.unscaledDeltaTime);
            ++frames;

            if (timeleft <= 0.0)
            {
                float fps = accum / frames;
                fpsText.text = "FPS:" + fps;
                // Averages below 25 show red.
                if (fps < 25)
                    fpsText.color = Color.red;
                else
                    fpsText.color = Color.green;
                timeleft = updateInterval;
                accum = 0f;
                frames = 0;
            }
        }
    }
}
