/*
 * Counts frame time and calls a delegate once per interval for a set number of times, then calls
 * an optional finish delegate. Init arms the timer and hands it to ScriptRuntime.PlayUpdate; Clear
 * disarms it through StopUpdate. Update accumulates time and fires the callbacks.
 */
using System;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

namespace XLuaExtension.Timer
{
    [LuaCallCSharp]
    public class MB_Timer
    {
        public float duration;
        public bool scale;
        
        public Action updateFunc;

        private float mUpdateTime;
        private float mInterval;
        private int mCurRepeated;
        private int mRepeat;
        
        private Action onFinish;

        private bool isRunning = false;

        public void Init(Action callObj, float duration, int repeat = 1, bool scale = true, Action func = null)
        {
            // A repeat count of zero or below is refused before any state changes, so an already
            // armed timer keeps its old settings.
            if (repeat <= 0)
            {
                Debug.LogError("循环次数不能小于1！");
                return;
            }

            mCurRepeated = 0;
            this.updateFunc = callObj;
            // Update compares against mInterval, which is copied only here, so changing duration
            // later leaves the interval as it is.
            this.mInterval = this.duration = duration;
            this.scale = scale;
            this.mRepeat = repeat;
            this.mUpdateTime = 0;
            this.onFinish = func;
            isRunning = true;
            
            ScriptRuntime.Instance.PlayUpdate(this);
        }
        
        public void Clear()
        {
            isRunning = false;
            updateFunc = null;
            onFinish = null;
            
            ScriptRuntime.Instance.StopUpdate(this);
        }
        
        private void Update()
        {
            float deltaTime = Time.deltaTime;
            // With scale false the timer reads unscaled time, so it keeps counting when
            // Time.timeScale is 0.
            if (!scale)
            {
                deltaTime = Time.unscaledDeltaTime;
            }

            mUpdateTime += deltaTime;

            if (mUpdateTime >= mInterval)
            {
                updateFunc?.Invoke();
                mCurRepeated++;
                // Resetting to 0 discards overshoot: with 0.6 s frames and a 1 s interval, ticks
                // fire at 1.2, 2.4 and 3.6 s.
                mUpdateTime = 0;

                if (mRepeat > 0)
                {
                    if (mCurRepeated >= mRepeat)
                    {
                        FinishTriggered();
                    }
                }
            }
        }

        private void FinishTriggered()
        {
            // onFinish is copied before Clear nulls it, so the finish callback still runs and can
            // call Init again without being wiped.
            Action finish = onFinish;
            Clear();
            finish?.Invoke();
        }
    }

}
