/*
 * Base component for loaders of one asset type T. It validates load and unload requests, caches
 * loaded assets by name and queues work keyed by resource name. Update starts at most one queued
 * load and one queued unload coroutine per frame, running the subclass's ProcessLoad or
 * ProcessUnload; the Now variants call the subclass's synchronous versions instead. Subclasses
 * finish requests through AddToResourceLoaded, RemoveFromResourceLoaded or the Finalize methods,
 * which update the cache and finalize the queue entry.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.MVP.ResourceLoader
{
    public abstract class BaseLoader<T> : MonoBehaviour, ILoader where T : UnityEngine.Object
    {
        /// <summary>
        /// Cache keyed by resource name; when a name is added twice, the first resource is kept.
        /// </summary>
        protected Dictionary<string, T> _resourcesLoaded = new Dictionary<string, T>();
        /// <summary>
        /// Load consults this queue, so repeated requests for a name still in it share one
        /// response.
        /// </summary>
        protected UniqueProgressQueue<string, LoadPair> _loadRequestQueue = new UniqueProgressQueue<string, LoadPair>();
        protected UniqueProgressQueue<string, UnloadPair> _unloadRequestQueue = new UniqueProgressQueue<string, UnloadPair>();

        protected virtual void Awake()
        {
        }

        void Update()
        {

            ProcessLoadQueue();
            ProcessUnloadQueue();
        }

        private void ProcessUnloadQueue()
        {
            if (_unloadRequestQueue.WaitingCount <= 0)
            {
                return;
            }
            var pair = _unloadRequestQueue.GetFirstAvailable();
            StartCoroutine(ProcessUnload(pair.UnloadRequest, pair.UnloadResponse));
        }

        private void ProcessLoadQueue()
        {
            if(_loadRequestQueue.WaitingCount <= 0)
            {
                return;
            }
            var pair = _loadRequestQueue.GetFirstAvailable();
            StartCoroutine(ProcessLoad(pair.LoadRequest, pair.LoadResponse));
        }

        public bool IsResourceLoaded(string name)
        {
            return _resourcesLoaded.ContainsKey(name);
        }

        public UnityEngine.Object GetResource(string name)
        {
            if (!_resourcesLoaded.ContainsKey(name))
            {
                return null;
            }
            return _resourcesLoaded[name];
        }

        protected void AddToResourceLoaded(string name, T resource)
        {
            if (!_resourcesLoaded.ContainsKey(name))
            {
                _resourcesLoaded.Add(name, resource);
            }
            // The queue entry is finalized even when the name was already cached.
            FinalizeLoadRequest(name);
        }
        protected void FinalizeLoadRequest(string name)
        {
            _loadRequestQueue.FinalizeProgress(name);
        }

        protected void RemoveFromResourceLoaded(string name)
        {
            if (_resourcesLoaded.ContainsKey(name))
            {
                _resourcesLoaded.Remove(name);
            }
            FinalizeUnloadRequest(name);
        }
        protected void FinalizeUnloadRequest(string name)
        {
            _unloadRequestQueue.FinalizeProgress(name);
        }

        /// <summary>
        /// Example: two Load calls for the same uncached name, made before it finishes, get the
        /// same LoadResponse object because the second finds the name in the queue. A name that is
        /// already cached returns a new response that is already done with AlreadyLoaded.
        /// </summary>
        public LoadResponse Load(ProcessRequest request)
        {
            var response = CheckLoadRequest(request);
            if (response.CurrentState != LoadState.Acknowledge)
            {
                return response;
            }
            if (IsResourceLoaded(request.ResourceName))
            {
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));
                return response;
            }
            if (IsRequestedForLoad(request.ResourceName))
            {
                return _loadRequestQueue[request.ResourceName].LoadResponse;
            }
            var pair = new LoadPair();
            pair.LoadRequest = request;
            pair.LoadResponse = response;
            _loadRequestQueue.Enqueue(request.ResourceName, pair);
            return pair.LoadResponse;
        }

        /// <summary>
        /// Runs the same checks as Load, but a new request goes through ProcessLoadNow at once
        /// instead of waiting in the queue.
        /// </summary>
        public LoadResponse LoadNow(ProcessRequest request)
        {
            var response = CheckLoadRequest(request);
            if (response.CurrentState != LoadState.Acknowledge)
            {
                return response;
            }
            if (IsResourceLoaded(request.ResourceName))
            {
                response.Update(LoadState.AlreadyLoaded, GetResource(request.ResourceName));
                return response;
            }
            if (IsRequestedForLoad(request.ResourceName))
            {
                return _loadRequestQueue[request.ResourceName].LoadResponse;
            }

            ProcessLoadNow(request, response);
            return response;
        }

        bool IsRequestedForLoad(string resourceName)
        {
            if (_loadRequestQueue.Contains(resourceName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike Load, it does not look for an existing queued entry or check whether the resource
        /// is loaded.
        /// </summary>
        public UnloadResponse Unload(ProcessRequest request)
        {
            var response = CheckUnloadRequest(request);
            if (response.CurrentState != UnloadState.Acknowledge)
            {
                return response;
            }
            var pair = new UnloadPair();
            pair.UnloadRequest = request;
            pair.UnloadResponse = response;
            _unloadRequestQueue.Enqueue(request.ResourceName, pair);
            return pair.UnloadResponse;
        }

        public UnloadResponse UnloadNow(ProcessRequest request)
        {
            var response = CheckUnloadRequest(request);
            if (response.CurrentState != UnloadState.Acknowledge)
            {
                return response;
            }
            ProcessUnloadNow(request, response);
            return response;
        }

        /// <summary>
        /// Checks in order: null request, type None, a type the subclass rejects, then an empty
        /// name. A request with type None and no name therefore reports UnsupportedType. Error
        /// responses are created already done; only the Acknowledge response starts unfinished.
        /// </summary>
        protected LoadResponse CheckLoadRequest(ProcessRequest request)
        {
            if (request == null)
            {
                return new LoadResponse(LoadState.NullRequest, "The Request is null");
            }
            if (request.ResourceType == ResourceType.None)
            {
                return new LoadResponse(LoadState.UnsupportedType, "Resource Type is not supported");
            }
            if (!CheckRequestType(request))
            {
                return new LoadResponse(LoadState.UnsupportedType, "Resource Type is not supported");
            }
            if (string.IsNullOrEmpty(request.ResourceName))
            {
                return new LoadResponse(LoadState.UnknownResource, "Null or Empty Resource Name");
            }
            return new LoadResponse(LoadState.Acknowledge);
        }

        protected UnloadResponse CheckUnloadRequest(ProcessRequest request)
        {
            if (request == null)
            {
                return new UnloadResponse(UnloadState.NullRequest, "Null Request");
            }
            if (request.ResourceType == ResourceType.None)
            {
                return new UnloadResponse(UnloadState.UnsupportedType, "Unsupported Resource Type");
            }
            if (!CheckRequestType(request))
            {
                return new UnloadResponse(UnloadState.UnsupportedType, "Unsupported Resource Type");
            }
            if (string.IsNullOrEmpty(request.ResourceName))
            {
                return new UnloadResponse(UnloadState.UnknownResource, "Null or Empty Resource Name");
            }
            return new UnloadResponse(UnloadState.Acknowledge);
        }

        /// <summary>
        /// Subclasses accept only their own asset type here; their process methods must update the
        /// response and call the add, remove or finalize helpers so queue entries complete.
        /// </summary>
        protected abstract bool CheckRequestType(ProcessRequest request);
        protected abstract IEnumerator ProcessLoad(ProcessRequest request, LoadResponse response);
        protected abstract void ProcessLoadNow(ProcessRequest request, LoadResponse response);
        protected abstract IEnumerator ProcessUnload(ProcessRequest request, UnloadResponse response);
        protected abstract void ProcessUnloadNow(ProcessRequest request, UnloadResponse response);
    }
}
