/*
 * Time-based timer driven by UpdateManager once DoStart follows Init; scale picks Time.time or
 * unscaled time, so timeScale 0 pauses only scaled timers.
 */
using System;
using UnityEngine;

namespace XLuaExtension.Timer
{
	/// <summary>
	/// 定时器
	/// </summary>
	public class MB_UpdateTimer : MB_AbstractTimer
	{
		/// <summary>
		/// 间隔时间(单位:S)
		/// </summary>
		public float duration{ get; set;}
		/// <summary>
		/// 是否与ui上scale的缩放保持一致
		/// </summary>
		public bool scale{ get; set; }

		private float _time;

		/// <summary>
		/// 每次update的回调
		/// </summary>
		public Action updateFunc { get; set; }

		/// <summary>
		/// 初始化
		/// </summary>
		public void Init(Action func, float duration, int loop = 1, bool scale = true, Action updateFunc = null)
		{
			float currenttime = scale ? Time.time : Time.unscaledTime;
			this.func = func;
			this.duration = duration;
			this.loop = loop;
			this.scale = scale;
			this.updateFunc = updateFunc;
			// The first deadline is one duration after Init, not after DoStart.
			this._time = duration + currenttime;
            this._running = false;
		}

		public override void Clear()
		{
			base.Clear();
			_time = 0;
			duration = 0;
			scale = false;
			updateFunc = null;
		}

		protected override void DoUpdate()
		{
			float currenttime = scale ? Time.time : Time.unscaledTime;
			// updateFunc runs on every update, before the deadline check.
			SafeRun(updateFunc);
			if (currenttime >= _time)
			{
				SafeRun(func);
				if (loop > 0) {
					loop--;
				}
				if (loop == 0) {
					DoStop ();
				} else {
					// Advances from the previous deadline, so the schedule does not drift; after a
					// stall it fires once per update until it catches up.
					_time += duration;
				}
			}
		}
	}

}
