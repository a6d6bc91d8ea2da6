/*
 * Gives a MonoBehaviour type one lazily created static instance. Each constructed component
 * records itself as that instance. When none exists or the recorded one has been destroyed, the
 * getter creates a new GameObject and adds the component to it.
 */
using UnityEngine;

namespace BridaFen.Common.Singleton
{
    /// <summary>
    /// 特定のシーンでしか使わないSingleton
    /// シーン切り替えのタイミングで破棄することを想定
    /// </summary>
    public class SingletonDestroyable<T> : MonoBehaviour where T : class
    {
        private static T _instance;

        protected SingletonDestroyable()
        {
            _instance = this as T;
        }

        public static T instance
        {
            get
            {
                // Casting to UnityEngine.Object uses Unity's overloaded equality, so a destroyed
                // component also compares as null and gets replaced.
                if ((_instance as Object) == null)
                {
                    string gameObjectName = "-" + typeof(T).Name;
                    GameObject obj = new GameObject(gameObjectName);
                    _instance = obj.AddComponent(typeof(T)) as T;
                }

                return _instance;
            }
        }
    }
}
