/*
 * Coroutine timer: set a callback with YieldReturn or YieldReturnWaitForSeconds and an end
 * callback with OnEnd, then call DoStart. Each pass yields paramObj, then runs the callback; a
 * non-looping timer runs it once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XLuaExtension.Timer
{
    /// <summary>
    /// 协程做定时器
    /// </summary>
	public class Co_Timer : MonoBehaviour
    {
        Coroutine _coroutine;
        Action<Co_Timer> func;
        object paramObj;
        bool loop;
        Action<Co_Timer> endFunc;
        public void DoStart()
        {
            // Starts nothing on an inactive object, leaving IsRunning false.
            if (this.gameObject != null && this.gameObject.activeInHierarchy)
            {
                _coroutine = StartCoroutine(CoBody());
            }
        }
        /// <param name="complete">是否调用endFunc回调</param>
        public void DoStop(bool complete = false)
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
                // endFunc runs only if a coroutine was actually stopped and complete is true.
                if (complete && endFunc != null)
                {
                    endFunc(this);
                }
            }
            _coroutine = null;
        }
        public void Clear()
        {
            func = null;
            endFunc = null;
            paramObj = null;
        }
        void OnDisable()
        {
            if (this.gameObject == null || !this.gameObject.activeInHierarchy)
            {
                DoStop();
            }
        }
        public void YieldReturn(Action<Co_Timer> action, object obj = null, bool loop = false)
        {
            this.func = action;
            this.paramObj = obj;
            this.loop = loop;
        }
        public void YieldReturnWaitForSeconds(Action<Co_Timer> action, float seconds, bool loop = false)
        {
            // One WaitForSeconds instance is yielded again on every loop pass.
            YieldReturn(action, new WaitForSeconds(seconds), loop);
        }
        public void OnEnd(Action<Co_Timer> action)
        {
            this.endFunc = action;
        }
		/// <summary>
		/// 判断协程是否还在运行中
		/// </summary>
		public bool IsRunning()
		{
			return _coroutine != null;
		}
        IEnumerator CoBody()
        {
			while (func != null && gameObject.activeInHierarchy) {
				// The callback is captured before the yield, so clearing func during the wait
				// still runs it once.
				var run = func;
				if (!loop) {
					func = null;
				}
                yield return paramObj;
                run(this);
            }
			// Also runs when the object goes inactive mid-loop.
			if (endFunc != null) {
				endFunc(this);
			}
            _coroutine = null;
        }
    }
}
