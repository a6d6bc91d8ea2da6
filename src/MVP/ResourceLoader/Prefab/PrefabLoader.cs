/*
 * Loads prefab assets from Unity's Resources folders for requests of type Prefab, and keeps each
 * loaded object in the base loader's cache under its resource name. Each method first reports
 * Loading or Unloading on the response. It then answers from the cache when the name is already
 * present, or already absent for an unload, and only otherwise calls Resources.Load or removes the
 * entry. The coroutine and "Now" variants do the same work. The coroutines contain no yield
 * return, so they run to the end on their first step. Unloading removes only the cache entry and
 * makes no Resources unload call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.MVP.ResourceLoader.Messages;

namespace BridaFen.MVP.ResourceLoader.Prefab
{
    public class PrefabLoader : BaseLoader<UnityEngine.Object>
    {
        protected override bool CheckRequestType(ProcessRequest request)
        {
            return request.ResourceType == ResourceType.Prefab;
        }


        protected override IEnumerator ProcessLoad(ProcessRequest request, LoadResponse response)
        {
            response.Update(LoadState.Loading);

            // A cache hit returns the stored object with AlreadyLoaded and skips Resources.Load
            // entirely.
            if (IsResourceLoaded(request.ResourceName))
            {
                Debug.Log("[ProcessLoad] Returning Already Loaded Resource");
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));

                yield break;
            }

            // Resources.Load returns null when no asset exists at that path, which leads to the
            // Error response below.
            UnityEngine.Object loadedResource = Resources.Load(request.ResourceName);
            if (loadedResource == null)
            {
                response.Update(LoadState.Error, string.Format("Got a null resource object for {0}", request.ResourceName));

                yield break;
            }

            // Caching before reporting Loaded means a handler reacting to the update already finds
            // the name in the cache.
            AddToResourceLoaded(request.ResourceName, loadedResource);
            response.Update(LoadState.Loaded, loadedResource);
        }
        protected override void ProcessLoadNow(ProcessRequest request, LoadResponse response)
        {
            response.Update(LoadState.Loading);

            if (IsResourceLoaded(request.ResourceName))
            {
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));
                return;
            }

            UnityEngine.Object loadedResource = null;
            // An exception is logged and then handled like a null result, so the caller gets an
            // Error response instead of the exception.
            try
            {
                loadedResource = Resources.Load(request.ResourceName);
            }
            catch (System.Exception ex)
            {
                Debug.LogErrorFormat("Exception loading Resource [{0}]", ex);
            }
            if (loadedResource == null)
            {
                response.Update(LoadState.Error, string.Format("Got a null resource object for {0}", request.ResourceName));

                return;
            }

            AddToResourceLoaded(request.ResourceName, loadedResource);
            response.Update(LoadState.Loaded, loadedResource);
        }

        protected override IEnumerator ProcessUnload(ProcessRequest request, UnloadResponse response)
        {
            response.Update(UnloadState.Unloading);

            // Unloading a name that is not cached is not an error; it reports AlreadyUnloaded,
            // which also marks the response done.
            if (!IsResourceLoaded(request.ResourceName))
            {
                response.Update(UnloadState.AlreadyUnloaded);

                yield break;
            }

            RemoveFromResourceLoaded(request.ResourceName);
            response.Update(UnloadState.Unloaded);
        }
        protected override void ProcessUnloadNow(ProcessRequest request, UnloadResponse response)
        {
            response.Update(UnloadState.Unloading);

            if (!IsResourceLoaded(request.ResourceName))
            {
                response.Update(UnloadState.AlreadyUnloaded);

                return;
            }

            RemoveFromResourceLoaded(request.ResourceName);
            response.Update(UnloadState.Unloaded);
        }
    }
}
