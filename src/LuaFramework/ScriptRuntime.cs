using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using XLuaExtension.Timer;

namespace LuaFramework
{
    /// <summary>
    /// Runs the Lua-side timers: every MB_Timer between PlayUpdate and StopUpdate gets its Update
    /// once a frame. Created on first use, kept across scene loads.
    /// </summary>
    public class ScriptRuntime : MonoBehaviour
    {
        static ScriptRuntime instance;

        public static ScriptRuntime Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("ScriptRuntime");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<ScriptRuntime>();
                }
                return instance;
            }
        }

        // MB_Timer.Update is private; it is reached as a delegate.
        static readonly MethodInfo timerUpdate = typeof(MB_Timer).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly List<MB_Timer> timers = new List<MB_Timer>();
        readonly Dictionary<MB_Timer, Action> updates = new Dictionary<MB_Timer, Action>();

        /// <summary>
        /// A timer already running is not added twice.
        /// </summary>
        public void PlayUpdate(MB_Timer timer)
        {
            if (!updates.ContainsKey(timer))
            {
                timers.Add(timer);
                updates[timer] = (Action)Delegate.CreateDelegate(typeof(Action), timer, timerUpdate);
            }
        }

        public void StopUpdate(MB_Timer timer)
        {
            timers.Remove(timer);
            updates.Remove(timer);
        }

        void Update()
        {
            // A timer may stop, or stop and start again, inside its own update: the frame works on
            // a copy and skips timers stopped meanwhile.
            foreach (MB_Timer timer in timers.ToArray())
            {
                Action update;
                if (updates.TryGetValue(timer, out update))
                {
                    update();
                }
            }
        }
    }
}
