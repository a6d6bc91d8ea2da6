using System;
using System.Collections;

namespace BridaFen.DownloadModule {
    /// <summary>
    /// The side of a request that the priority handler sees: its salience, and the coroutine that
    /// runs it.
    /// </summary>
    public interface IDownloadPriorityRequest : IDownloadRequest {
        /// <summary>
        /// The higher, the sooner the request starts; fixed once it has started.
        /// </summary>
        uint Salience { get; set; }

        event Action<IDownloadPriorityRequest, uint> SalienceChanged;

        void OnQueued();

        IEnumerator ExecuteCoroutine();
    }
}
