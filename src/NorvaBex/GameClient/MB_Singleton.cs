/*
 * Singleton base for MonoBehaviour types. The instance is never created here; it is registered
 * through SetInstance or SetInstanceByGameObject, and Get returns null until then.
 */
using System;
using UnityEngine;

namespace NorvaBex.GameClient
{
    // A Singleton instance of MonoBehaviour Class.
    public class MB_Singleton<T> : MonoBehaviour where T : MB_Singleton<T>
    {
        protected static T _instance;

        [Obsolete]
        public static T GetInstance()
        {
            return _instance;
        }

        public static T Get()
        {
            return _instance;
        }

        public static void SetInstance(T t, bool force = false)
        {
            // The first registration wins unless force is set, so later components of the same
            // type are ignored by default.
            if (_instance == null || force)
            {
                _instance = t;
            }
        }

        public static T SetInstanceByGameObject(GameObject go, bool force = false) {
            if (_instance == null || force)
            {
                _instance = go.GetComponent<T>();
            }
            return _instance;
        }

        /// <summary>
        /// Clears the static reference only when the destroyed component is the registered one, so
        /// destroying a duplicate leaves the singleton in place.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        //初始化回调：可选、或者需要明确回调来函数调用生命周期
        public virtual void InitSingleton()
        {
        }

        public virtual void Release()
        {

        }
    }
}
