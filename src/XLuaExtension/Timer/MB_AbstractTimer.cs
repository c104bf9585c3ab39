using UnityEngine;
using System;

namespace XLuaExtension.Timer
{
	/// <summary>
	/// 基于UpdateManager实现的定时器
	/// </summary>
	public abstract class MB_AbstractTimer : MonoBehaviour
	{
		/// <summary>
		/// 循环次数,小于0为无限循环
		/// </summary>
		public int loop { get; set; }

		/// <summary>
		/// 执行的方法
		/// </summary>
		public Action func { get; set; }

		protected bool _running;

        /// <summary>
        /// 开始
        /// </summary>
        public virtual void DoStart()
		{
			_running = true;
			// Registered with this component as owner; DoUpdate runs only while UpdateManager is
			// being ticked.
			NorvaBex.GameClient.Singleton<NorvaBex.GameClient.UpdateManager>.GetInstance().AddHandler(DoUpdate, this);
		}

        /// <summary>
        /// 停止
        /// </summary>
        public virtual void DoStop()
		{
			_running = false;
			NorvaBex.GameClient.Singleton<NorvaBex.GameClient.UpdateManager>.GetInstance().RemoveHandler(DoUpdate);
		}

        /// <summary>
        /// 是否在运行
        /// </summary>
		public virtual bool IsRunning()
		{
			// `this != null` uses Unity's overloaded equality, so a destroyed timer reports not
			// running.
			return _running && this != null;
		}

        /// <summary>
        /// 清空需要执行的方法
        /// </summary>
		public virtual void Clear()
		{
			_running = false;
			func = null;
		}

        /// <summary>
        /// 清空方法，并销毁gameobject
        /// </summary>
		public virtual void Destroy()
		{
			Clear();
			if (this != null) {
				GameObject.Destroy(this);
			}
		}

		/// <summary>
		/// 调用方法
		/// </summary>
		protected void SafeRun(Action action)
		{
			// Exceptions are logged rather than thrown, so a failing callback does not escape
			// DoUpdate.
			if (action != null) {
				try {
					action();
				} catch (Exception e) {
					NorvaBex.Debugger.LogException(e);
				}
			}
		}

		/// <summary>
		/// 刷新
		/// </summary>
		protected abstract void DoUpdate();
	}

}
