using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Collections;

namespace BridaFen.DownloadModule.Internal {
    /// <summary>
    /// Decides which queued request runs next. A request is ready once each of its dependencies has
    /// completed or been cancelled; the most salient ready request goes first, the earliest queued
    /// among equals. Unreserved lanes take any request; the reserved lanes only take requests whose
    /// salience is at least the reserved threshold, so salient downloads never wait behind a full
    /// queue of others.
    /// </summary>
    public class DownloadPriorityHandler : IDisposable {
        readonly int _reservedLanes;
        readonly int _unreservedLanes;
        readonly uint _reservedThreshold;
        // Queued without dependencies, so an item's priority is its request's salience alone and
        // the queue hands out the most salient first, the earliest queued among equals.
        readonly PriorityQueue<IDownloadPriorityRequest> _queue = new PriorityQueue<IDownloadPriorityRequest>();
        readonly Dictionary<IDownloadPriorityRequest, IDownloadPriorityRequest[]> _dependencies = new Dictionary<IDownloadPriorityRequest, IDownloadPriorityRequest[]>();
        int _reservedRunning;
        int _unreservedRunning;

        public DownloadPriorityHandler(int reservedLanes, int unreservedLanes, uint reservedThreshold) {
            if (reservedLanes < 0)
                throw new ArgumentOutOfRangeException("reservedLanes");
            if (unreservedLanes < 0)
                throw new ArgumentOutOfRangeException("unreservedLanes");

            _reservedLanes = reservedLanes;
            _unreservedLanes = unreservedLanes;
            _reservedThreshold = reservedThreshold;
        }

        /// <summary>
        /// True when no request waits to be started; running requests don't count.
        /// </summary>
        public bool IsEmpty {
            get { return _queue.IsEmpty; }
        }

        public void QueueRequest(IDownloadPriorityRequest request, IEnumerable<IDownloadPriorityRequest> dependencies) {
            if (request == null)
                throw new ArgumentNullException("request");
            request.OnQueued();
            _queue.Add(request, request.Salience);
            _dependencies.Add(request, dependencies == null ? new IDownloadPriorityRequest[0] : dependencies.Where(d => d != null).ToArray());
            request.SalienceChanged += HandleSalienceChanged;
        }

        void HandleSalienceChanged(IDownloadPriorityRequest request, uint salience) {
            _queue.UpdateSalience(request, salience);
        }

        /// <summary>
        /// Takes a request out of the queue; one already started is left to end by itself.
        /// </summary>
        public void RemoveRequest(IDownloadPriorityRequest request) {
            if (_queue.Remove(request)) {
                _dependencies.Remove(request);
                request.SalienceChanged -= HandleSalienceChanged;
            }
        }

        /// <summary>
        /// Hands out the next request that may start now, with the coroutine that runs it in its lane,
        /// or null for both when none may. A request that was cancelled, or had already run, when it was
        /// queued is handed out with a null coroutine.
        /// </summary>
        public IEnumerator ExecuteRequest(out IDownloadPriorityRequest request) {
            request = null;

            var cancelled = _queue.FirstOrDefault(r => r.IsCancelled || r.IsStarted);
            if (cancelled != null) {
                RemoveRequest(cancelled);
                request = cancelled;
                return null;
            }

            bool unreservedFree = _unreservedRunning < _unreservedLanes;
            bool reservedFree = _reservedRunning < _reservedLanes;
            if (!unreservedFree && !reservedFree)
                return null;

            var next = _queue.FirstOrDefault(r => (unreservedFree || r.Salience >= _reservedThreshold)
                && _dependencies[r].All(d => d.IsCompleted || d.IsCancelled));
            if (next == null)
                return null;

            RemoveRequest(next);
            request = next;

            bool reserved = !unreservedFree;
            if (reserved)
                ++_reservedRunning;
            else
                ++_unreservedRunning;
            return Run(next, reserved);
        }

        /// <summary>
        /// Runs the request's coroutine step by step and frees its lane when it ends, even by an
        /// exception.
        /// </summary>
        IEnumerator Run(IDownloadPriorityRequest request, bool reserved) {
            var routine = request.ExecuteCoroutine();
            while (true) {
                bool moved;
                try {
                    moved = routine.MoveNext();
                } catch {
                    FreeLane(reserved);
                    throw;
                }
                if (!moved)
                    break;
                yield return routine.Current;
            }
            FreeLane(reserved);
        }

        void FreeLane(bool reserved) {
            if (reserved)
                --_reservedRunning;
            else
                --_unreservedRunning;
        }

        public void Dispose() {
            foreach (var request in _dependencies.Keys.ToArray())
                RemoveRequest(request);
        }
    }
}
