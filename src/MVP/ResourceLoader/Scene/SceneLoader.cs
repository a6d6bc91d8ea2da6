/*
 * Loads and unloads Unity scenes additively for requests of type Scene, and caches for each scene
 * name the GameObject carrying its SceneRootTag. On Awake it registers every SceneRootTag already
 * present, so scenes open before the loader existed count as loaded. A load calls
 * SceneManager.LoadScene, waits one frame for the scene to appear, then looks for the tag whose
 * SceneName matches the request. Without such a tag the request ends in Error. Unloading destroys
 * the cached root object, unloads the scene and removes the cache entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using BridaFen.MVP.ResourceLoader.Messages;

namespace BridaFen.MVP.ResourceLoader.Scene
{
    public class SceneLoader : BaseLoader<GameObject>
    {
        /// <summary>
        /// The base setup runs first, then the existing scenes are registered in the cache.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            UpdateScenes();
        }


        protected override bool CheckRequestType(ProcessRequest request)
        {
            return request.ResourceType == ResourceType.Scene;
        }

        /// <summary>
        /// FindObjectsOfType returns only active objects, so a scene whose tag object is inactive
        /// is not registered here.
        /// </summary>
        private void UpdateScenes()
        {
            var tags = GameObject.FindObjectsOfType<SceneRootTag>();
            for (int i = 0; i < tags.Length; i++)
            {
                RegisterScene(tags[i]);
            }
        }

        protected override System.Collections.IEnumerator ProcessLoad(ProcessRequest request, LoadResponse response)
        {
            response.Update(LoadState.Loading);

            if (IsResourceLoaded(request.ResourceName))
            {
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));
                FinalizeLoadRequest(request.ResourceName);

                yield break;
            }

            SceneManager.LoadScene(request.ResourceName, LoadSceneMode.Additive);
            // SceneManager.LoadScene finishes in the next frame, so the tag search must wait one
            // frame or it would find nothing.
            yield return null;

            // The match is on the tag's SceneName field, so that field must equal the name used in
            // the request for the load to succeed.
            SceneRootTag rootTag = GetSceneTag(request.ResourceName);
            if (rootTag == null)
            {
                response.Update(LoadState.Error, "Got a null Scene Root Tag");
                FinalizeLoadRequest(request.ResourceName);

                yield break;
            }

            // The cache stores the tag's GameObject, so GetResource later returns that root object
            // rather than a Scene value.
            AddToResourceLoaded(request.ResourceName, rootTag.gameObject);
            response.Update(LoadState.Loaded, rootTag.gameObject);
        }
        protected override void ProcessLoadNow(ProcessRequest request, LoadResponse response)
        {
            response.Update(LoadState.Loading);

            if (IsResourceLoaded(request.ResourceName))
            {
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));
                FinalizeLoadRequest(request.ResourceName);
                return;
            }

            // An exception from LoadScene is dropped here; the load then ends in Error after a
            // frame, because no matching tag appears.
            try
            {
                SceneManager.LoadScene(request.ResourceName, LoadSceneMode.Additive);
            }
            catch(System.Exception)
            {
            }

            // Because the scene is not in place until the next frame, the search runs after that
            // frame.
            StartCoroutine(FinishLoadNow(request, response));
        }
        /// <summary>
        /// The response from LoadNow is therefore not final on return; it reaches Loaded or Error
        /// one frame later.
        /// </summary>
        private IEnumerator FinishLoadNow(ProcessRequest request, LoadResponse response)
        {
            yield return null;

            SceneRootTag rootTag = GetSceneTag(request.ResourceName);
            if (rootTag == null)
            {
                response.Update(LoadState.Error, "Got a null Scene Root Tag");
                FinalizeLoadRequest(request.ResourceName);

                yield break;
            }

            AddToResourceLoaded(request.ResourceName, rootTag.gameObject);
            response.Update(LoadState.Loaded, rootTag.gameObject);
        }

        protected override IEnumerator ProcessUnload(ProcessRequest request, UnloadResponse response)
        {
            string resourceName = request.ResourceName;

            response.Update(UnloadState.Unloading);
            // An unknown name reports AlreadyUnloaded and touches neither SceneManager nor the
            // cache.
            if (!IsResourceLoaded(resourceName))
            {
                FinalizeUnloadRequest(resourceName);

                response.Update(UnloadState.AlreadyUnloaded);
                yield break;
            }

            Object scene = GetResource(resourceName);
            if (scene != null)
            {
                // The cached root object is destroyed before the scene itself is unloaded.
                GameObject.Destroy(scene);
            }

            SceneManager.UnloadScene(resourceName);
            // The cache entry is removed only after the unload call, so a handler reacting to
            // Unloaded no longer finds the name.
            RemoveFromResourceLoaded(resourceName);

            response.Update(UnloadState.Unloaded);
        }
        protected override void ProcessUnloadNow(ProcessRequest request, UnloadResponse response)
        {
            response.Update(UnloadState.Unloading);
            if (!IsResourceLoaded(request.ResourceName))
            {
                FinalizeUnloadRequest(request.ResourceName);

                response.Update(UnloadState.AlreadyUnloaded);
                return;
            }

            Object scene = GetResource(request.ResourceName);
            GameObject.Destroy(scene);

            SceneManager.UnloadScene(request.ResourceName);
            RemoveFromResourceLoaded(request.ResourceName);

            response.Update(UnloadState.Unloaded);
        }


        /// <summary>
        /// The first tag registered under a name wins; later tags with the same SceneName are
        /// ignored.
        /// </summary>
        public void RegisterScene(SceneRootTag source)
        {
            if (IsResourceLoaded(source.SceneName))
            {
                return;
            }

            AddToResourceLoaded(source.SceneName, source.gameObject);
        }
        /// <summary>
        /// Returns the first match in FindObjectsOfType order; string.Equals here is an ordinal,
        /// case-sensitive comparison, and null is returned when nothing matches.
        /// </summary>
        private SceneRootTag GetSceneTag(string sceneName)
        {
            var tags = GameObject.FindObjectsOfType<SceneRootTag>();
            for (int i = 0; i < tags.Length; i++)
            {
                if (string.Equals(tags[i].SceneName, sceneName))
                {
                    return tags[i];
                }
            }

            return null;
        }
    }
}
