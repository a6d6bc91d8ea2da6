using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.DownloadModule;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
    /// <summary>
    /// One bundle: its download, retried up to maxTries times on error, and the bundle it yields.
    /// Its priority is a sum of scores: each holder adds the scores of its priority type and takes
    /// them back when it lets go, and the summed salience is handed to the download until it starts.
    /// Disposing it unloads the bundle; objects already made from it stay.
    /// </summary>
    public class AssetBundleResource : IAssetBundleResource, IDisposable
    {
        readonly IAssetBundleResource[] _dependencies;
        readonly int _maxTries;
        int _tries;
        int _loadPriority;
        uint _downloadSalience;
        bool _completed;
        bool _disposed;
        Exception _error;

        public bool verbose;

        public AssetBundleResource(AssetBundleDefinition definition, AssetBundlePriorityType priority, IEnumerable<IAssetBundleResource> dependencies, IDownloadRequest request, int maxTries)
        {
            if (definition == null)
                throw new ArgumentNullException("definition");
            if (request == null)
                throw new ArgumentNullException("request");

            Definition = definition;
            Request = request;
            _dependencies = dependencies == null ? new IAssetBundleResource[0] : dependencies.ToArray();
            _maxTries = maxTries;

            // Asks for another try only after an error, while fewer than maxTries attempts were made.
            Request.CompleteAction = (e, payload) => e != null && ++_tries < _maxTries;
            Request.Started += HandleStarted;
            Request.Completed += HandleCompleted;

            this.IncreasePriority(priority);
        }

        public string Name
        {
            get { return Definition.name; }
        }

        public AssetBundleDefinition Definition { get; private set; }

        public IEnumerable<IAssetBundleResource> Dependencies
        {
            get { return _dependencies; }
        }

        public IDownloadRequest Request { get; private set; }

        public AssetBundle AssetBundle { get; private set; }

        /// <summary>
        /// The download's error, or else the first error among the dependencies.
        /// </summary>
        public Exception Error
        {
            get { return _error ?? _dependencies.Select(d => d.Error).FirstOrDefault(e => e != null); }
        }

        public bool IsCompleted
        {
            get { return _completed; }
        }

        public float Progress
        {
            get { return _completed ? 1.0f : Request.Progress; }
        }

        public int LoadPriority
        {
            get { return _loadPriority; }
        }

        public event Action<Exception, IAssetBundleResource> Completed;
        public event Action<IAssetBundleResource, float> ProgressChanged;

        public void IncreasePriority(int loadPriority, uint downloadSalience)
        {
            _loadPriority += loadPriority;
            _downloadSalience += downloadSalience;
            UpdateSalience();
        }

        public void DecreasePriority(int loadPriority, uint downloadSalience)
        {
            _loadPriority -= loadPriority;
            _downloadSalience = _downloadSalience > downloadSalience ? _downloadSalience - downloadSalience : 0;
            UpdateSalience();
        }

        /// <summary>
        /// A download keeps the salience it had when it started.
        /// </summary>
        void UpdateSalience()
        {
            var priorityRequest = Request as IDownloadPriorityRequest;
            if (priorityRequest != null && !Request.IsStarted && !Request.IsCancelled)
            {
                priorityRequest.Salience = _downloadSalience;
            }
        }

        void HandleStarted()
        {
            if (ProgressChanged != null)
                ProgressChanged(this, Progress);
        }

        /// <summary>
        /// The payload is read here, since it is valid only while the download completes.
        /// </summary>
        void HandleCompleted(Exception error, IPayload payload)
        {
            if (error == null)
            {
                var bundlePayload = payload as IAssetBundlePayload;
                AssetBundle = bundlePayload != null ? bundlePayload.AssetBundle : null;
                if (AssetBundle == null)
                    error = new Exception(string.Format("Unable to load asset bundle {0} from {1}", Definition, Request.URL));
            }
            _error = error;
            _completed = true;

            if (verbose)
                Debug.Log(string.Format("[AssetBundleResource] {0} completed{1}", Definition, error != null ? ": " + error.Message : ""));

            // A resource let go while downloading doesn't keep its bundle.
            if (_disposed)
                UnloadBundle();

            if (ProgressChanged != null)
                ProgressChanged(this, 1.0f);
            if (Completed != null)
                Completed(Error, this);
        }

        void UnloadBundle()
        {
            if (AssetBundle != null)
                AssetBundle.Unload(false);
            AssetBundle = null;
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            Request.Started -= HandleStarted;
            if (Request.IsCompleted || Request.IsCancelled)
                Request.Completed -= HandleCompleted;
            UnloadBundle();

            if (verbose)
                Debug.Log(string.Format("[AssetBundleResource] {0} disposed", Definition));
        }

        public override string ToString()
        {
            return string.Format("{0} [{1:P}]", Definition, Progress);
        }
    }
}
