using System;

namespace BridaFen.DownloadModule {
    /// <summary>
    /// One download: what it fetches, where from, its state and timings (from the service's time
    /// provider) and its outcome.
    /// </summary>
    public interface IDownloadRequest {
        string URL { get; }
        DownloadRequestType Type { get; }
        Checksum Checksum { get; }

        /// <summary>
        /// The cache that answers the request, or null when it is fetched from the network.
        /// </summary>
        IFileCache Cache { get; }

        float Progress { get; }
        Exception Error { get; }
        ulong DownloadedBytes { get; }

        /// <summary>
        /// The CDN that served the response, read from its headers, or null.
        /// </summary>
        string CDN { get; }

        bool IsStarted { get; }
        bool IsCompleted { get; }
        bool IsCancelled { get; }

        long CreationTime { get; }
        long QueuedTime { get; }
        long StartedTime { get; }
        long CompletedTime { get; }
        long CancelledTime { get; }

        /// <summary>
        /// Called with each attempt's outcome before completion; returning true asks for another
        /// attempt.
        /// </summary>
        Func<Exception, IPayload, bool> CompleteAction { get; set; }

        event Action Started;

        /// <summary>
        /// The payload can be read only inside the handlers.
        /// </summary>
        event Action<Exception, IPayload> Completed;

        event Action Cancelled;

        void Cancel();
    }
}
