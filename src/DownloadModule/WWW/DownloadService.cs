/*
 * Runs download requests as coroutines on a Unity component, with a priority handler deciding
 * which requests may start. Factory.Create or a direct Initialize call must come first. Initialize
 * builds the Unity file cache, splits the concurrency into reserved and unreserved lanes for
 * DownloadPriorityHandler, and sets the time provider. CreateRequest escapes the URL, picks a
 * cache and builds a DownloadRequest that holds createRequestFactoryMethod, so no WWW exists until
 * the request runs. StartRequest queues the request with its dependencies and raises
 * RequestQueued, CancelRequest takes it back out, and Update starts every coroutine the handler
 * releases each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.DiagnosticModule;
using BridaFen.DownloadModule.Internal;
using BridaFen.DownloadModule.WWW.Internal;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BridaFen.DownloadModule.WWW
{
    public class DownloadService : MonoBehaviour, IDisposable, IInspectable, IDownloadService
    {
        /// <summary>
        /// Adds the service to a GameObject and initialises it in one call; the overload without a
        /// cache passes null as the embedded cache.
        /// </summary>
        public static class Factory
        {
            public static DownloadService Create ( GameObject context,
                                                   int concurency,
                                                   float reservedLaneRatio = 0.25f,
                                                   uint reserverdThreshold = 100,
                                                   TimeProvider.Delegate timeProvider = null
                                                 )
            {
                return Create ( context, null, concurency, reservedLaneRatio, reserverdThreshold, timeProvider );
            }


            public static DownloadService Create ( GameObject context,
                                                   IFileCache embeddedFileCache,
                                                   int concurency,
                                                   float reservedLaneRatio = 0.25f,
                                                   uint reserverdThreshold = 100,
                                                   TimeProvider.Delegate timeProvider = null
                                                 )
            {
                // A MonoBehaviour can only be created through AddComponent, so Initialize runs
                // right after it rather than in a constructor.
                var downloadService = context.AddComponent<DownloadService>();
                downloadService.Initialize ( embeddedFileCache, concurency, reservedLaneRatio, reserverdThreshold, timeProvider );

                return downloadService;
            }
        }


        TimeProvider.Delegate _timeProvider;
        /// <summary>
        /// Null until Initialize runs; Update checks it, so frames before initialisation do
        /// nothing.
        /// </summary>
        DownloadPriorityHandler _handler;
        int _concurrency;
        /// <summary>
        /// GetCache looks these up in order: the Unity cache first, then the embedded cache, which
        /// may be null.
        /// </summary>
        IFileCache _unityFileCache;
        IFileCache _embeddedFileCache;

        #region Public properties

        /// <summary>
        /// CreateRequest copies this into each request, so changing it later leaves existing
        /// requests as they were.
        /// </summary>
        public bool verbose;

        #endregion Public properties


        #region Events

        event Action<IDownloadRequest> _RequestQueued;
        public event Action<IDownloadRequest> RequestQueued
        {
            add
            {
                _RequestQueued += value;
            }
            remove
            {
                _RequestQueued -= value;
            }
        }

        #endregion Events



        #region DownloadService

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="concurency">The number of downloads to simulaneously open when starting the queued requests</param>
        public void
        Initialize ( int concurency , float reservedLaneRatio = 0.25f , uint reservedThreshold = 100 , TimeProvider.Delegate timeProvider = null )
        {
            Initialize ( null, concurency, reservedLaneRatio, reservedThreshold, timeProvider );
        }


        public void
        Initialize ( IFileCache embeddedFileCache,
                     int concurrency,
                     float reservedLaneRatio = 0.25f,
                     uint reservedThreshold = 100,
                     TimeProvider.Delegate timeProvider = null
                   )
        {
            // A ratio of 1 would give floor(concurrency) reserved lanes and ceil(0) = 0 unreserved
            // lanes, so the valid range is 0 up to but not including 1.
            if ( ( reservedLaneRatio < 0.0f ) || ( reservedLaneRatio >= 1.0f ) )
                throw new ArgumentOutOfRangeException ( "reservedLaneRatio" );

            this._unityFileCache = new UnityFileCache ();
            this._embeddedFileCache = embeddedFileCache;

            _concurrency = concurrency;

            // Reserved lanes round down and unreserved lanes round up, so the two add back to
            // concurrency: for 10 lanes at 0.25, floor(2.5) = 2 and ceil(7.5) = 8. The check below
            // throws if float rounding ever breaks that sum.
            int reservedLaneCount = Mathf.FloorToInt ( _concurrency * reservedLaneRatio ),
                unreservedLaneCount = Mathf.CeilToInt ( _concurrency * ( 1.0f - reservedLaneRatio ) );
            if ( ( reservedLaneCount + unreservedLaneCount ) != _concurrency )
                throw new InvalidOperationException ( "Something is wrong with the maths" );

            _handler = new DownloadPriorityHandler ( reservedLaneCount, unreservedLaneCount, reservedThreshold );
            this._timeProvider = timeProvider ?? TimeProvider.Default;
        }


        public void
        Dispose ()
        {
            // The handler is disposed first; Destroy(this) then removes only this component and
            // leaves its GameObject in place.
            _handler.Dispose ();
            Destroy ( this );
        }



        /// <summary>
        /// Prepares the download queue with the specified url, checksum and salience.
        /// </summary>
        /// <returns>The prepared <see cref="BridaFen.DownloadModule.WWW.Internal.DownloadRequest"/></returns>
        /// <param name="url">The URL of the content to download</param>
        /// <param name="checksum">The checksum of the content</param>
        /// <param name="salience">The salience of the download request (the higher, the sooner it starts)</param>
        public IDownloadRequest
        CreateRequest ( string url, Checksum checksum, uint salience = 0, DownloadRequestType type = DownloadRequestType.Undefined )
        {
            // Escaping comes first, so the cache lookup and the stored URL both use the escaped
            // form; a space, for example, becomes %20.
            url = Uri.EscapeUriString ( url );
            var request = new DownloadRequest ( url,
                                                checksum,
                                                salience,
                                                createRequestFactoryMethod,
                                                GetCache ( url, checksum ),
                                                type,
                                                _timeProvider
                                              );
            request.verbose = this.verbose;

            return request;
        }


        /// <summary>
        /// Queues the prepared download request
        /// </summary>
        /// <param name="request">The request to queue</param>
        public void
        StartRequest ( IDownloadRequest request, IEnumerable<IDownloadRequest> dependencies )
        {
            // The request must be one made by CreateRequest, since it is cast to
            // IDownloadPriorityRequest. Cast on the dependencies is deferred, so a wrong
            // dependency type fails when the sequence is enumerated, not here.
            if ( dependencies == null )
            {
                _handler.QueueRequest ( ( IDownloadPriorityRequest ) request, null );
            }
            else
            {
                _handler.QueueRequest ( ( IDownloadPriorityRequest ) request, dependencies.Cast<IDownloadPriorityRequest> () );
            }
            if ( _RequestQueued != null )
                _RequestQueued ( request );
        }


        public void
        CancelRequest ( IDownloadRequest request )
        {
            // Completed or already cancelled requests are left alone. Otherwise the request is
            // removed from the handler first, then Cancel marks it, disposes any live WWW and
            // raises Cancelled.
            if ( request.IsCompleted || request.IsCancelled )
            {
                return;
            }
            var typedRequest = ( DownloadRequest ) request;
            _handler.RemoveRequest ( typedRequest );
            typedRequest.Cancel ();
        }


        #region Private methods

        void
        Update ()
        {
            if ( _handler == null )
                return;

            if ( _handler.IsEmpty )
                return;

            IDownloadPriorityRequest downloadRequest;
            // ExecuteRequest is called until it hands back no request, so every request the
            // handler releases starts in this same frame. A null coroutine alongside a non-null
            // request simply moves on to the next call.
            do
            {
                var coroutine = _handler.ExecuteRequest ( out downloadRequest );
                if ( coroutine != null )
                    StartCoroutine ( coroutine );
            } while ( downloadRequest != null );
        }


        IFileCache
        GetCache ( string url, Checksum checksum )
        {
            // The Unity cache wins when both caches hold the version. A null result means no
            // cache, and the request downloads from its own URL.
            if ( _unityFileCache != null && _unityFileCache.IsVersionCached ( url, checksum ) )
                return _unityFileCache;
            if ( _embeddedFileCache != null && _embeddedFileCache.IsVersionCached ( url, checksum ) )
                return _embeddedFileCache;
            return null;
        }


        // This method will actually start a download
        global::UnityEngine.WWW
        createRequestFactoryMethod ( DownloadRequest request )
        {
            // With a cache, the URL comes from that cache; otherwise the request URL is used as
            // is. Every branch below uses this URL.
            string cachedURL = null != request.Cache
                             ? request.Cache.GetCachedURL ( request.URL, request.Checksum )
                             : request.URL;

            // A cache that cannot go through LoadFromCacheOrDownload gets a plain WWW on its
            // cached URL, whatever the checksum.
            if ( ( null != request.Cache ) && ! request.Cache.IsSupportingLoadFromCacheOrDownload )
                return new global::UnityEngine.WWW ( cachedURL );

            // Otherwise a non-zero checksum selects the version-and-CRC overload, a non-default
            // Hash128 selects the hash overload, and with neither a plain WWW is created.
            if ( request.Checksum != 0 )
                return global::UnityEngine.WWW.LoadFromCacheOrDownload ( cachedURL, request.Checksum.version, request.Checksum.crc );

            if ( default( Hash128 ) != request.Checksum.hash )
                return global::UnityEngine.WWW.LoadFromCacheOrDownload ( cachedURL, request.Checksum.hash );

            return new global::UnityEngine.WWW ( cachedURL );
        }

        #endregion Private methods

        #endregion DownloadService
    }
}
