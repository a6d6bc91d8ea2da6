using System;
using System.Collections;
using BridaFen.DownloadModule.Internal;
using UnityEngine;

namespace BridaFen.DownloadModule.WWW.Internal
{
    public class DownloadRequest : IDownloadRequest, IDownloadPriorityRequest
    {
        uint _salience;
        readonly Func<DownloadRequest, global::UnityEngine.WWW> _requestMethodFactory;
        /// <summary>
        /// The live WWW, shared with Progress and Cancel. It is null before the first attempt,
        /// between attempts, and after completion or cancellation.
        /// </summary>
        global::UnityEngine.WWW _request;
        readonly TimeProvider.Delegate _timeProvider;

        #region Public properties

        public bool verbose;

        #endregion Public properties

        public DownloadRequest ( string url,
                                 Checksum checksum,
                                 uint salience,
                                 Func<DownloadRequest, global::UnityEngine.WWW> requestMethodFactory,
                                 IFileCache cache,
                                 DownloadRequestType type,
                                 TimeProvider.Delegate timeProvider
                               )
        {
            if ( requestMethodFactory == null )
                throw new ArgumentNullException ( "requestMethodFactory" );
            if ( timeProvider == null )
                throw new ArgumentNullException ( "timeProvider" );

            URL = url;
            Checksum = checksum;
            _salience = salience;
            _requestMethodFactory = requestMethodFactory;
            Cache = cache;
            IsCompleted = false;
            IsCancelled = false;
            Error = null;
            Type = type;
            _timeProvider = timeProvider;

            // CreationTime is stamped here; QueuedTime, StartedTime, CompletedTime and
            // CancelledTime come from the same provider later.
            CreationTime = _timeProvider ();
        }


        #region Properties

        #region From IDownloadRequest

        public string URL { get; private set; }
        public string CachedURL { get; private set; }
        public DownloadRequestType Type { get; private set; }
        public Checksum Checksum { get; private set; }
        /// <summary>
        /// Refreshed while polling and at completion, except for AssetBundle requests, where it
        /// stays 0.
        /// </summary>
        public ulong DownloadedBytes { get; private set; }
        #endregion

        #region IDownloadPriorityRequest


        public uint Salience
        {
            get
            {
                return _salience;
            }
            set
            {
                // Salience is frozen once the request has started. Setting the same value raises
                // nothing, and a real change notifies SalienceChanged subscribers with the new
                // value.
                if ( IsStarted )
                    throw new InvalidOperationException ( "Can't change salience of a started request!" );

                if ( _salience == value )
                    return;

                _salience = value;
                if ( _SalienceChanged != null )
                    _SalienceChanged ( this, _salience );
            }
        }

        public long CreationTime { get; private set; }
        public long QueuedTime { get; private set; }
        /// <summary>
        /// Filled at completion from the first name in CDNHeaders.all found in the response
        /// headers; stays null when none matches.
        /// </summary>
        public string CDN { get; private set; }
        public IFileCache Cache { get; private set; }
        public bool IsStarted { get; private set; }
        public long StartedTime { get; private set; }
        public bool IsCompleted { get; private set; }
        public long CompletedTime { get; private set; }
        public bool IsCancelled { get; private set; }
        public long CancelledTime { get; private set; }

        #endregion IDownloadPriorityRequest

        #region IDownloadRequest

        public Exception Error { get; private set; }
        public float Progress
        {
            get
            {
                // A completed request reads 1 and a cancelled one reads 0. With no live WWW, as
                // between retries, it also reads 0.
                if ( IsCompleted )
                    return 1.0f;
                if ( IsCancelled || _request == null )
                    return 0.0f;

                return _request.progress;
            }
        }

        /// <summary>
        /// Returning true makes ExecuteCoroutine dispose this result and download again; returning
        /// false, or having no action, ends the request.
        /// </summary>
        public Func<Exception, IPayload, bool> CompleteAction { get; set; }

        #endregion IDownloadRequest

        #endregion Properties

        #region Events

        event Action<IDownloadPriorityRequest, uint> _SalienceChanged;
        event Action                                 _Started;
        event Action<Exception, IPayload>            _Completed;
        event Action                                 _Cancelled;

        public event Action<IDownloadPriorityRequest, uint>
        SalienceChanged
        {
            add
            {
                _SalienceChanged += value;
            }
            remove
            {
                _SalienceChanged -= value;
            }
        }
        

        public event Action
        Started
        {
            add
            {
                _Started += value;
            }
            remove
            {
                _Started -= value;
            }
        }


        public event Action<Exception, IPayload>
        Completed
        {
            add
            {
                _Completed += value;
            }
            remove
            {
                _Completed -= value;
            }
        }


        public event Action
        Cancelled
        {
            add
            {
                _Cancelled += value;
            }
            remove
            {
                _Cancelled -= value;
            }
        }
        #endregion Events


        #region IDownloadPriorityRequest Impl

        public void
        OnQueued ()
        {
            QueuedTime = _timeProvider ();
        }

        #endregion IDownloadPriorityRequest Impl

        #region IDownloadRequest Impl

        public void
        Cancel ()
        {
            // The flag is set before disposal, so the coroutine ends on its next resume without
            // completing. CancelRequest only calls this for requests that are neither completed
            // nor cancelled.
            IsCancelled = true;
            CancelledTime = _timeProvider ();

            if ( _request != null )
            {
                _request.Dispose ();
                _request = null;
            }

            if ( null != _Cancelled )
                _Cancelled ();
        }

        public IEnumerator
        ExecuteCoroutine ()
        {
            // A request runs at most once: completed, cancelled and started requests are all
            // rejected.
            if ( IsCompleted )
                throw new InvalidOperationException ( "Can't execute a completed request!" );
            if ( IsCancelled )
                throw new InvalidOperationException ( "Can't execute a cancelled request!" );

            if ( IsStarted )
                throw new InvalidOperationException ( "Can't execute a started request!" );

            // Set before the first yield, so Salience can no longer change from this point on.
            IsStarted = true;
            StartedTime = _timeProvider ();
            if ( _Started != null )
                _Started ();

            bool actionApplied = false;
            Exception error;
            IPayload payload;
            global::UnityEngine.WWW request;
            do
            {
                error = null;
                payload = null;
                actionApplied = false;

                yield return new WaitForEndOfFrame ();

                if ( this.IsCancelled )
                    yield break;

                // Stored in _request so Progress and Cancel can see it. It is then polled once per
                // frame until it is done, reports an error, or the request is cancelled.
                _request = request = _requestMethodFactory ( this );
                if ( request == null )
                    error = new Exception ( "Null request" );
                else
                    while ( ! this.IsCancelled && ! request.isDone && request.error == null )
                    {
                        if ( Type != DownloadRequestType.AssetBundle )
                            DownloadedBytes = ( ulong ) request.bytesDownloaded;

                        yield return null;
                    }

                if ( this.IsCancelled )
                    yield break;

                error = request.error == null ? null : new Exception ( string.Format ( "Unable to download {0}: {1}", request.url, request.error ) );
                payload = new Payload ( request );

                // Example: if CompleteAction returns true on the first result and false on the
                // second, two downloads run and Completed fires once, with the second result.
                actionApplied = this.CompleteAction != null && this.CompleteAction ( error, payload );
                if ( actionApplied )
                {
                    request.Dispose ();
                    _request = request = null;

                    yield return null;
                }
            } while ( actionApplied );

            // Completion is recorded before the event, so Completed handlers already see
            // IsCompleted as true and Progress as 1.
            this.Error = error;
            this.IsCompleted = true;
            this.CompletedTime = _timeProvider ();

            string cdn = null;
            if ( request.responseHeaders != null )
                for ( int i = 0; i < CDNHeaders.all.Length; ++i )
                    if ( request.responseHeaders.TryGetValue ( CDNHeaders.all[i], out cdn ) )
                        break;

            this.CDN = cdn;
            if ( Type != DownloadRequestType.AssetBundle )
                DownloadedBytes = ( ulong ) request.bytesDownloaded;

            // The payload reads straight from this WWW, so handlers must take its data during the
            // Completed call. The finally block disposes the WWW even when a handler throws.
            try
            {
                if ( _Completed != null )
                    _Completed ( error, payload );
            }
            finally
            {
                request.Dispose ();
                _request = request = null;
            }
        }

        #endregion IDownloadRequest Impl


        #region Overriden

        public override string
        ToString ()
        {
            // Progress is shown as a percentage before the URL, so 0.5 prints as 50 percent in the
            // current culture's format.
            return string.Format ( "[{0:P}] {1}", this.Progress, URL );
        }

        #endregion Overriden
    }
}
