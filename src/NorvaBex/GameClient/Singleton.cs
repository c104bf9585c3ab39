/*
 * Singleton for plain classes. The instance is created with new T() on the first Get or
 * GetInstance call and reused afterwards.
 */
using System;

namespace NorvaBex.GameClient
{
    // 继承与普通计的单件模式会在第一次调用instance时创建实例
    public class Singleton<T> where T : new()
    {
        private static T _instance;
        [Obsolete]
        public static T GetInstance()
        {
            if (Singleton<T>._instance == null)
            {
                Singleton<T>._instance = new T();
            }
            return Singleton<T>._instance;
        }

        public static T Get() {
            return Singleton<T>.GetInstance();
        }
    }
}
