/*
 * Extends the automatic prefab loader so that, once the prefab is loaded, it can create copies and
 * parent them under a target object. Awake and Start replace the base versions. When the matching
 * load flag is set, they start a load and pass AutoInstantiate as the callback if
 * auto-instantiation is on, so copies are made only after the resource arrives. The instantiate
 * methods work from the loaded _resource and return null while it is still missing. ClearContent
 * destroys every child of the target.
 */
using UnityEngine;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;

namespace BridaFen.MVP.ResourceLoader
{
    public class PrefabAutomaticInstantiator : PrefabAutomaticLoader
    {
        [SerializeField]
        private bool _autoInstantiate = false;
        [SerializeField]
        private int _autoInstances = 0;
        [SerializeField]
        private GameObject _targetContent = null;
        [SerializeField]
        private bool _resetTransform = false;

        protected override void Awake()
        {
            // Sets the base class's wait interval to a tenth of a second before any load is
            // started from Awake.
            _waitTime = new WaitForSeconds(0.1f);

            if (_loadOnAwake)
            {
                if (_autoInstantiate)
                {
                    Load(AutoInstantiate);
                }
                else
                {
                    Load();
                }
            }
        }
        protected override void Start()
        {
            if (_loadOnStart)
            {
                if (_autoInstantiate)
                {
                    Load(AutoInstantiate);
                }
                else
                {
                    Load();
                }
            }
        }

        /// <summary>
        /// The loaded object passed in is ignored; each copy comes from _resource, and a count of
        /// zero or less creates none.
        /// </summary>
        private void AutoInstantiate(UnityEngine.Object obj)
        {
            for (int i = 0; i < _autoInstances; i++)
            {
                InstantiateResource();
            }
        }

        public GameObject TargetContent
        {
            get
            {
                return _targetContent;
            }
            set
            {
                _targetContent = value;
            }
        }
        /// <summary>
        /// Returns default (null) when no instance could be created; otherwise it returns whatever
        /// FindComponentBottomUp finds on the new instance.
        /// </summary>
        public T InstantiateResource<T>(bool attach = true) where T : Component
        {
            GameObject instance = InstantiateResource(attach);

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
        /// Logs an error and returns null while the resource is not yet loaded, for example when
        /// called before the load callback has run.
        /// </summary>
        public GameObject InstantiateResource(bool attach = true)
        {
            if (_resource == null)
            {
                Debug.LogError("Resource is not loaded yet");
                return null;
            }

            GameObject instance = Instantiate(_resource) as GameObject;
            // With attach false, or with no target set, the copy stays unparented at the scene
            // root.
            if (attach && _targetContent != null)
            {
                instance.transform.SetParent(_targetContent.transform);
            }
            if (_resetTransform)
            {
                instance.transform.SetZero();
            }

            return instance;
        }
        /// <summary>
        /// Does nothing when no target is set; the transform is reset only when the instance is
        /// actually parented, unlike InstantiateResource.
        /// </summary>
        public void AttachResource<T>(T instance) where T : UnityEngine.Component
        {
            if (_targetContent != null)
            {
                instance.transform.SetParent(_targetContent.transform);

                if (_resetTransform)
                    instance.transform.SetZero();
            }
        }

        public void ClearContent()
        {
            if (_targetContent == null)
            {
                return;
            }

            int childCount = _targetContent.transform.childCount;
            // Walks from the last child to the first, so every child present at the start is
            // visited exactly once; Destroy takes effect later in the frame.
            for (int i = childCount - 1; i >= 0; i--)
            {
                Transform child = _targetContent.transform.GetChild(i);
                GameObject.Destroy(child.gameObject);
            }
        }
    }
}
