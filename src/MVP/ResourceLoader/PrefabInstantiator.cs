/*
 * Creates copies of a prefab assigned in the Inspector and parents them under a target object,
 * without going through the resource loader. Awake defaults the target to this object. If
 * auto-instantiation is enabled, Awake immediately creates _autoInstances copies. The generic form
 * returns a component found on the new copy. ClearContent destroys every child of the target,
 * which by default includes the copies.
 */
using UnityEngine;
using BridaFen.MVP.Common;

namespace BridaFen.MVP.ResourceLoader
{
    public class PrefabInstantiator : MonoBehaviour
    {

        [SerializeField]
        protected GameObject _prefab = null;
        [SerializeField]
        private bool _autoInstantiate = false;
        [SerializeField]
        private int _autoInstances = 0;
        [SerializeField]
        private GameObject _targetContent = null;
        [SerializeField]
        private bool _resetTransform = false;


        protected void Awake()
        {
            // Defaulting the target to this object means that, unless one is set, copies become
            // children of the instantiator itself.
            if (_targetContent == null)
            {
                _targetContent = this.gameObject;
            }

            if (_autoInstantiate)
            {
                AutoInstantiate();
            }
        }

        /// <summary>
        /// Runs during Awake, so a count of zero or less creates nothing and a missing prefab logs
        /// one error per requested copy.
        /// </summary>
        private void AutoInstantiate()
        {
            for(int i = 0; i < _autoInstances; i++)
            {
                InstantiateResource();
            }
        }
        public T InstantiateResource<T>() where T : Component
        {
            GameObject instance = InstantiateResource();

            if (instance == null)
            {
                return default(T);
            }
            else
            {
                T comp = ComponentUtility.FindComponentBottomUp<T>(instance, true);

                return comp;
            }
        }
        /// <summary>
        /// Logs an error and returns null when no prefab is assigned; callers of the generic form
        /// then receive default(T).
        /// </summary>
        public GameObject InstantiateResource()
        {
            if (_prefab == null)
            {
                Debug.LogError("Prefab is not set");
                return null;
            }

            GameObject instance = GameObject.Instantiate(_prefab);
            if (_targetContent != null)
            {
                instance.transform.SetParent(_targetContent.transform);
            }
            if (_resetTransform)
            {
                instance.transform.SetZero();
            }

            return instance;
        }

        public void ClearContent()
        {
            if (_targetContent == null)
            {
                return;
            }

            int childCount = _targetContent.transform.childCount;
            // Counts down from the last child, so every child present at the start is visited once
            // while the destroys are queued.
            for (int i = childCount - 1; i >= 0; i--)
            {
                Transform child = _targetContent.transform.GetChild(i);
                GameObject.Destroy(child.gameObject);
            }
        }
    }
}
