using UnityEngine;

namespace BridaFen.Robocon.Services
{
    /// <summary>
    /// The instance is recorded from the constructor, so a component placed in a scene becomes the
    /// instance before any lookup.
    /// </summary>
    public class SingletonDestroyable<T> : MonoBehaviour where T : class
    {
        private static T _instance = null;

        protected SingletonDestroyable()
        {
            _instance = this as T;
        }

        public static T instance
        {
            get
            {
                // Unity's null check is used here through a cast to UnityEngine.Object, so a destroyed
                // component is replaced with a new one.
                if ((_instance as UnityEngine.Object) == null)
                {
                    string objname = "-" + typeof(T).Name;
                    GameObject gameObj = new GameObject(objname);
                    _instance = gameObj.AddComponent(typeof(T)) as T;
                }
                return _instance;
            }
        }
    }
}
