/*
 * Runs downloads through UnityWebRequest as a MonoBehaviour. Initialize, called by the Factory or
 * directly after the component is added, builds a priority handler whose lanes split the
 * concurrency limit into reserved and low-priority slots. CreateRequest escapes the URL, picks a
 * cache (Unity's first, then the embedded one), and hands the request a factory method that later
 * builds the matching UnityWebRequest. StartRequest queues the request with its dependencies, and
 * each Update drains the handler and starts every coroutine it returns. Until Initialize runs,
 * Update does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.DownloadModule.Internal;
using BridaFen.DownloadModule.UnityWebRequest.Internal;
using BridaFen.DiagnosticModule;
using UnityEngine.Experimental.Networking;

namespace BridaFen.DownloadModule.UnityWebRequest {
    public class DownloadService : MonoBehaviour, IDownloadService, IInspectable {
        /// <summary>
        /// Copied onto each request at creation, so changing it later does not affect requests
        /// already made.
        /// </summary>
        public bool verbose;

        /// <summary>
        /// Clock stamped into each request. It defaults to TimeProvider.Default, which gives UTC
        /// ticks.
        /// </summary>
        private TimeProvider.Delegate _timeProvider;
        private DownloadPriorityHandler _handler;
        private int _concurrency;
        private IFileCache _unityFileCache;
        /// <summary>
        /// Optional. When null, only Unity's cache is consulted.
        /// </summary>
        private IFileCache _embeddedFileCache;
        /// <summary>
        /// Raised in StartRequest after the request has been handed to the handler.
        /// </summary>
        public event Action<IDownloadRequest> RequestQueued;

        public static class Factory {
            public static DownloadService Create(GameObject context,
                                                 int concurency,
                                                 float reservedLaneRatio = 0.25f,
                                                 uint reservedThreshold = 100,
                                                 TimeProvider.Delegate timeProvider = null) {
                return Create(context, null, concurency, reservedLaneRatio, reservedThreshold, timeProvider);
            }

            public static DownloadService Create(GameObject context,
                                                 IFileCache embeddedFileCache,
                                                 int concurency,
                                                 float reservedLaneRatio = 0.25f,
                                                 uint reservedThreshold = 100,
                                                 TimeProvider.Delegate timeProvider = null) {
                // The component is attached to the given GameObject and initialized before being
                // returned.
                var service = context.AddComponent<DownloadService>();
                if (service == null) {
                    throw new NullReferenceException("Service is Null");
                }

                service.Initialize(embeddedFileCache, concurency, reservedLaneRatio, reservedThreshold, timeProvider);

                return service;
            }
        }

        public void Initialize(int concurency,
            float reservedLaneRatio = 0.25f,
            uint reservedThreshold = 100,
            TimeProvider.Delegate timeProvider = null) {
            Initialize(null, concurency, reservedLaneRatio, reservedThreshold, timeProvider);
        }

        public void Initialize(IFileCache embeddedFileCache,
            int concurrency,
            float reservedLaneRatio = 0.25f,
            uint reservedThreshold = 100,
            TimeProvider.Delegate timeProvider = null) {
            Debug.LogWarning("Using UnityWebRequest, may be unstable!");

            // The ratio must lie in [0, 1). A ratio of 1 would leave zero low-priority lanes.
            if (reservedLaneRatio < 0 || reservedLaneRatio >= 1)
                throw new ArgumentOutOfRangeException("reservedLaneRatio");

            _unityFileCache = new UnityFileCache();
            _embeddedFileCache = embeddedFileCache;
            _concurrency = concurrency;

            // Reserved lanes round down and low-priority lanes round up so that their sum matches
            // the concurrency. With 5 and 0.25, reserved is floor(1.25) = 1 and low priority is
            // ceil(3.75) = 4, totalling 5.
            var reserved = Mathf.FloorToInt(_concurrency * reservedLaneRatio);
            var lowPriority = Mathf.CeilToInt(_concurrency * (1 - reservedLaneRatio));
            if ((lowPriority + reserved) != _concurrency)
                throw new InvalidOperationException("Something is wrong with the maths");

            // reservedThreshold is passed straight to the handler alongside the two lane counts.
            _handler = new DownloadPriorityHandler(reserved, lowPriority, reservedThreshold);

            _timeProvider = timeProvider ?? TimeProvider.Default;
        }

        /// <summary>
        /// Disposes the handler first, then destroys this component, which also stops any
        /// coroutines it started.
        /// </summary>
        public void Dispose() {
            _handler.Dispose();
            Destroy(this);
        }

        public IDownloadRequest CreateRequest(string url,
                                               Checksum checksum,
                                               uint salience = 0,
                                               DownloadRequestType type = DownloadRequestType.Undefined) {
            // Escaping happens first, so both the cache lookup and the stored request use the
            // escaped URL.
            url = Uri.EscapeUriString(url);
            // The cache is chosen once, here. A null cache means the factory method later fetches
            // request.URL itself.
            var cache = GetCache(url, checksum);
            // CreateRequestFactoryMethod is passed as a delegate, so the UnityWebRequest is built
            // when the request invokes it, not at this point.
            var request = new DownloadRequest(url, checksum, salience, CreateRequestFactoryMethod, cache, type, _timeProvider);
            request.verbose = verbose;
            return request;
        }

        /// <summary>
        /// The request and each dependency are cast to IDownloadPriorityRequest, so anything not
        /// implementing it throws InvalidCastException. Cast is lazy, so a bad dependency fails
        /// only when the sequence is enumerated.
        /// </summary>
        public void StartRequest(IDownloadRequest request, IEnumerable<IDownloadRequest> dependencies) {
            if (dependencies == null) {
                _handler.QueueRequest((IDownloadPriorityRequest)request, null);
            } else {
                _handler.QueueRequest((IDownloadPriorityRequest)request, dependencies.Cast<IDownloadPriorityRequest>());
            }

            // Listeners are notified only after queuing, so they see a request that is already in
            // the handler.
            if (RequestQueued != null) {
                RequestQueued(request);
            }
        }

        public void CancelRequest(IDownloadRequest request) {
            // Finished or cancelled requests are ignored, so a second cancel does nothing.
            if (request.IsCompleted || request.IsCancelled)
                return;

            // Only DownloadRequest instances can be cancelled. Any other implementation throws
            // InvalidCastException here.
            var downloadRequest = (DownloadRequest)request;

            // The request leaves the handler's queue before it is marked cancelled.
            _handler.RemoveRequest(downloadRequest);
            downloadRequest.Cancel();
        }

        private void Update() {
            if (_handler == null)
                return;

            if (_handler.IsEmpty)
                return;

            IDownloadPriorityRequest request;
            // Keeps asking the handler for work until it reports no request. An iteration that
            // yields a request but a null method starts nothing, and the loop continues.
            do {
                var method = _handler.ExecuteRequest(out request);
                if (method != null) {
                    StartCoroutine(method);
                }
            } while (request != null);
        }

        private IFileCache GetCache(string url, Checksum checksum) {
            // Unity's cache is checked before the embedded one, so a version present in both is
            // served through Unity.
            if (_unityFileCache != null && _unityFileCache.IsVersionCached(url, checksum))
                return _unityFileCache;

            if (_embeddedFileCache != null && _embeddedFileCache.IsVersionCached(url, checksum))
                return _embeddedFileCache;

            return null;
        }

        /// <summary>
        /// Builds the UnityWebRequest when a request asks for one. Cached requests fetch the
        /// cache's URL instead of the original.
        /// </summary>
        private UnityEngine.Experimental.Networking.UnityWebRequest CreateRequestFactoryMethod(DownloadRequest request) {
            // Create a new UnityWebRequest and Download Handler for the request
            var url = request.Cache != null ? request.Cache.GetCachedURL(request.URL, request.Checksum) : request.URL;

            switch (request.Type) {
                // no special treatment for raw or text
                // we use downloadhandlerbuffer anyway to workaround the 32mb limit
                case DownloadRequestType.Undefined:
                    return UnityEngine.Experimental.Networking.UnityWebRequest.Get(url);
                case DownloadRequestType.Raw:
                    return UnityEngine.Experimental.Networking.UnityWebRequest.Get(url);
                case DownloadRequestType.Text:
                    return UnityEngine.Experimental.Networking.UnityWebRequest.Get(url);
                // custom download handler for textures
                case DownloadRequestType.Texture:
                    return UnityEngine.Experimental.Networking.UnityWebRequest.GetTexture(url);
                // custom download handler for asset bundles
                case DownloadRequestType.AssetBundle:
                    // A cache without load-from-cache-or-download support gets a plain bundle
                    // request. Otherwise a checksum other than (Checksum)0 requests by version and
                    // crc, a non-default hash requests by hash and crc, and with neither the
                    // bundle is fetched unversioned.
                    if ((request.Cache != null) && !request.Cache.IsSupportingLoadFromCacheOrDownload)
                        return UnityEngine.Experimental.Networking.UnityWebRequest.GetAssetBundle(url);
                    else if (request.Checksum != (Checksum)0)
                        return UnityEngine.Experimental.Networking.UnityWebRequest.GetAssetBundle(url, (uint)request.Checksum.version, request.Checksum.crc);
                    else if (default(Hash128) != request.Checksum.hash)
                        return UnityEngine.Experimental.Networking.UnityWebRequest.GetAssetBundle(url, request.Checksum.hash, request.Checksum.crc);
                    else
                        return UnityEngine.Experimental.Networking.UnityWebRequest.GetAssetBundle(url);
                default:
                    // Any other enum value throws, so a new DownloadRequestType needs its own case
                    // here.
                    throw new InvalidOperationException(string.Format("Unsupported Request Type={0}", request.Type));
            }
        }
    }
}
