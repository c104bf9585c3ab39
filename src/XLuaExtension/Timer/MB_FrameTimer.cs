/*
 * Frame-count timer driven by the UpdateManager callback registered in DoStart, which must follow
 * Init.
 */
using System;
using UnityEngine;

namespace XLuaExtension.Timer
{
	/// <summary>
	/// 帧计时器
	/// </summary> 
    public class MB_FrameTimer : MB_AbstractTimer
	{
		/// <summary>
		/// 间隔时间
		/// </summary>
		public int duration { get; set; }

		private int _count;

        /// <summary>
        /// 初始化计时器
        /// </summary>
        public void Init(Action func, int count, int loop = 1)
		{
			this.func = func;
			this.duration = count;
			this.loop = loop;
			// Example: Init(f, 3, 2) at frame 100 fires at frame 103, rearms for 106, fires again
			// and stops.
			this._count = Time.frameCount + count;
            this._running = false;
		}

		public override void Clear()
		{
			base.Clear();
			_count = 0;
			duration = 0;
		}

		protected override void DoUpdate ()
		{
            if (Time.frameCount >= _count)
			{
				SafeRun (func);
				if (loop > 0) {
					loop--;
				}
				// A negative loop never reaches 0 and repeats forever; a loop of 0 also stops
				// after one firing.
				if (loop == 0) {
					DoStop ();
				} else {
					_count = Time.frameCount + duration;
				}
			}
		}
	}
}
