/*
 * Singleton front end for loading and unloading prefabs and scenes by name. It holds one loader
 * per resource type, created on first use as a component on the controller's own GameObject. Every
 * name is wrapped in a ProcessRequest of the matching type before being handed to that loader.
 * Methods return the loader's response object. The overloads that take a callback subscribe it to
 * that response instead of returning it. Queries for a type other than Prefab or Scene answer
 * false or null.
 */
using System;
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.MVP.ResourceLoader.Prefab;
using BridaFen.MVP.ResourceLoader.Scene;
using BridaFen.MVP.Common;

namespace BridaFen.MVP.ResourceLoader
{
    public class ResourceLoaderController : Singleton<ResourceLoaderController>
    {
        /// <summary>
        /// Created lazily by CheckPrefabLoader; every member that reads it calls that check first.
        /// </summary>
        private ILoader _prefabLoader = null;
        private ILoader _sceneLoader = null;

        /// <summary>
        /// Reading the property creates the loader if needed, so it never returns null.
        /// </summary>
        public ILoader PrefabLoader { get { CheckPrefabLoader(); return _prefabLoader; } }
        public ILoader SceneLoader { get { CheckSceneLoader(); return _sceneLoader; } }

        /// <summary>
        /// Answers false for any type other than Prefab or Scene without creating a loader.
        /// </summary>
        public bool IsResourceLoaded(string name, ResourceType type)
        {
            if (type == ResourceType.Prefab)
            {
                CheckPrefabLoader();
                return _prefabLoader.IsResourceLoaded(name);
            }
            else if (type == ResourceType.Scene)
            {
                CheckSceneLoader();
                return _sceneLoader.IsResourceLoaded(name);
            }

            return false;
        }
        /// <summary>
        /// Returns null for any type other than Prefab or Scene.
        /// </summary>
        public UnityEngine.Object GetResource(string name, ResourceType type)
        {
            if (type == ResourceType.Prefab)
            {
                CheckPrefabLoader();
                return _prefabLoader.GetResource(name);
            }
            else if (type == ResourceType.Scene)
            {
                CheckSceneLoader();
                return _sceneLoader.GetResource(name);
            }

            return null;
        }

        #region [Prefab Methods]

        public LoadResponse LoadPrefab(string name)
        {
            CheckPrefabLoader();
            return _prefabLoader.Load(new ProcessRequest(name, ResourceType.Prefab));
        }
        public LoadResponse LoadPrefabNow(string name)
        {
            CheckPrefabLoader();
            return _prefabLoader.LoadNow(new ProcessRequest(name, ResourceType.Prefab));
        }
        public UnloadResponse UnloadPrefab(string name)
        {
            CheckPrefabLoader();
            return _prefabLoader.Unload(new ProcessRequest(name, ResourceType.Prefab));
        }

        /// <summary>
        /// The callback is attached only after Load returns, so it may miss intermediate updates
        /// raised during that call.
        /// </summary>
        public void LoadPrefab(string name, Action<LoadResponse> callback)
        {
            CheckPrefabLoader();
            LoadResponse response = _prefabLoader.Load(new ProcessRequest(name, ResourceType.Prefab));
            response.Subscribe(callback);
        }
        public void UnloadPrefab(string name, Action<UnloadResponse> callback)
        {
            CheckPrefabLoader();
            UnloadResponse response = _prefabLoader.Unload(new ProcessRequest(name, ResourceType.Prefab));
            // UnloadResponse.Subscribe raises the event right away, so the callback sees the
            // current state even if the unload already finished inside Unload.
            response.Subscribe(callback);
        }

        private void CheckPrefabLoader()
        {
            if (_prefabLoader == null)
            {
                // The loader lives on this GameObject, so its lifetime and any coroutines it
                // starts are tied to the controller's object.
                _prefabLoader = this.gameObject.AddComponent<PrefabLoader>();
            }
        }

        #endregion


        #region [Scene Methods]

        public LoadResponse LoadScene(string name)
        {
            CheckSceneLoader();
            return _sceneLoader.Load(new ProcessRequest(name, ResourceType.Scene));
        }
        public void LoadScene(string name, Action<LoadResponse> callback)
        {
            CheckSceneLoader();
            LoadResponse response = _sceneLoader.Load(new ProcessRequest(name, ResourceType.Scene));
            response.Subscribe(callback);
        }
        public LoadResponse LoadSceneNow(string name)
        {
            CheckSceneLoader();
            return _sceneLoader.LoadNow(new ProcessRequest(name, ResourceType.Scene));
        }
        public UnloadResponse UnloadScene(string name)
        {
            CheckSceneLoader();
            return _sceneLoader.Unload(new ProcessRequest(name, ResourceType.Scene));
        }
        public UnloadResponse UnloadSceneNow(string name)
        {
            CheckSceneLoader();
            return _sceneLoader.UnloadNow(new ProcessRequest(name, ResourceType.Scene));
        }
        /// <summary>
        /// Resolves the scene name from the SceneRootTag found from sceneRoot, then unloads that
        /// name as if it had been passed in directly.
        /// </summary>
        public UnloadResponse UnloadScene(GameObject sceneRoot)
        {
            CheckSceneLoader();

            SceneRootTag rootTag = ComponentUtility.FindComponentBottomUp<SceneRootTag>(sceneRoot, true);
            if (rootTag == null)
            {
                // No loader is involved here; the response is created already done, with state
                // Error.
                return new UnloadResponse(UnloadState.Error, "Could not find SceneRootTag");
            }

            return _sceneLoader.Unload(new ProcessRequest(rootTag.SceneName, ResourceType.Scene));
        }

        public void UnloadScene(string name, Action<UnloadResponse> callback)
        {
            CheckSceneLoader();
            UnloadResponse response = _sceneLoader.Unload(new ProcessRequest(name, ResourceType.Scene));
            response.Subscribe(callback);
        }

        private void CheckSceneLoader()
        {
            if (_sceneLoader == null)
            {
                // Adding the SceneLoader runs its Awake, which registers scenes that are already
                // open.
                _sceneLoader = this.gameObject.AddComponent<SceneLoader>();
            }
        }

        #endregion
    }
}
