/*
 * Provides one lazily created, lock-guarded instance of T per closed generic type; nothing here
 * ever clears it once it is built.
 */
using System;
using GameWork;

namespace HotFix_Project
{
    /// <summary>
    /// 单例模式
    /// </summary>
    public abstract class Singleton<T> : Base where T : Base, new()
    {
        private static T instance;

        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                lock (mLock)
                {
                    if (instance == null)
                        instance = new T();
                    return instance;
                }
            }
        }

        private static Object mLock = new Object();
    }
}
