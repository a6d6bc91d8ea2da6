/*
 * Automatic loader whose load goes through the shared ResourceLoaderController's prefab path.
 * Clear stops a running load and drops the held resource. When _unloadOnClear is set, it also asks
 * the controller to unload the prefab by name.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.MVP.ResourceLoader.Scene;

namespace BridaFen.MVP.ResourceLoader
{
    public class PrefabAutomaticLoader : BaseAutomaticLoader
    {
        [SerializeField]
        private bool _unloadOnClear = true;

        public PrefabAutomaticLoader() : base() {}

        public override void Clear()
        {
            if(_loadRoutine != null)
            {
                StopCoroutine(_loadRoutine);
                _loadRoutine = null;
            }
            // The controller is asked to unload only if a resource had actually been obtained.
            if (_resource != null)
            {
                _resource = null;

                if (_unloadOnClear)
                {
                    // This uses _resourceName, so it must stay ahead of the reset below that
                    // empties the name.
                    Singleton<ResourceLoaderController>.instance.UnloadPrefab(_resourceName);
                }
            }

            _loadState = LoadState.None;
            _resourceName = string.Empty;
        }

        protected override LoadResponse CallLoader()
        {
            return Singleton<ResourceLoaderController>.instance.LoadPrefab(_resourceName);
        }

        public bool UnloadOnClear { get { return _unloadOnClear; } set { _unloadOnClear = value; } }
    }
}
