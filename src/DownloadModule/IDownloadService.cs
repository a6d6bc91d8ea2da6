using System;
using System.Collections.Generic;

namespace BridaFen.DownloadModule {
    /// <summary>
    /// Creates download requests, queues them behind their dependencies and cancels them.
    /// </summary>
    public interface IDownloadService : IDisposable {
        /// <summary>
        /// Raised after a request has been accepted into the queue.
        /// </summary>
        event Action<IDownloadRequest> RequestQueued;

        /// <summary>
        /// Prepares a request without starting it; the more salient requests are started first.
        /// </summary>
        IDownloadRequest CreateRequest(string url, Checksum checksum, uint salience = 0, DownloadRequestType type = DownloadRequestType.Undefined);

        /// <summary>
        /// Queues a request made by this service; it starts only once its dependencies have ended.
        /// </summary>
        void StartRequest(IDownloadRequest request, IEnumerable<IDownloadRequest> dependencies = null);

        void CancelRequest(IDownloadRequest request);
    }
}
