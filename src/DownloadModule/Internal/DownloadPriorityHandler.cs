using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.DownloadModule.Internal
{
    /// <summary>
    /// Decides which queued request runs next. A request is ready once each of its dependencies has
    /// completed or been cancelled; the most salient ready request goes first, the earliest queued
    /// among equals. Unreserved lanes take any request; the reserved lanes only take requests whose
    /// salience is at least the reserved threshold, so salient downloads never wait behind a full
    /// queue of others.
    /// </summary>
    public class DownloadPriorityHandler : IDisposable
    {
        class Entry
        {
            public IDownloadPriorityRequest request;
            public IDownloadPriorityRequest[] dependencies;
            public long order;
        }

        readonly int _reservedLanes;
        readonly int _unreservedLanes;
        readonly uint _reservedThreshold;
        readonly List<Entry> _queue = new List<Entry>();
        int _reservedRunning;
        int _unreservedRunning;
        long _nextOrder;

        public DownloadPriorityHandler(int reservedLanes, int unreservedLanes, uint reservedThreshold)
        {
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
        public bool IsEmpty
        {
            get { return _queue.Count == 0; }
        }

        public void QueueRequest(IDownloadPriorityRequest request, IEnumerable<IDownloadPriorityRequest> dependencies)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            request.OnQueued();
            _queue.Add(new Entry
            {
                request = request,
                dependencies = dependencies == null ? new IDownloadPriorityRequest[0] : dependencies.Where(d => d != null).ToArray(),
                order = _nextOrder++
            });
        }

        /// <summary>
        /// Takes a request out of the queue; one already started is left to end by itself.
        /// </summary>
        public void RemoveRequest(IDownloadPriorityRequest request)
        {
            _queue.RemoveAll(e => e.request == request);
        }

        /// <summary>
        /// Hands out the next request that may start now, with the coroutine that runs it in its lane,
        /// or null for both when none may. A request that was cancelled, or had already run, when it was
        /// queued is handed out with a null coroutine.
        /// </summary>
        public IEnumerator ExecuteRequest(out IDownloadPriorityRequest request)
        {
            request = null;

            var cancelled = _queue.FirstOrDefault(e => e.request.IsCancelled || e.request.IsStarted);
            if (cancelled != null)
            {
                _queue.Remove(cancelled);
                request = cancelled.request;
                return null;
            }

            bool unreservedFree = _unreservedRunning < _unreservedLanes;
            bool reservedFree = _reservedRunning < _reservedLanes;
            if (!unreservedFree && !reservedFree)
                return null;

            Entry next = null;
            foreach (var entry in _queue)
            {
                if (!unreservedFree && entry.request.Salience < _reservedThreshold)
                    continue;
                if (!entry.dependencies.All(d => d.IsCompleted || d.IsCancelled))
                    continue;
                if (next == null || entry.request.Salience > next.request.Salience)
                    next = entry;
            }
            if (next == null)
                return null;

            _queue.Remove(next);
            request = next.request;

            bool reserved = !unreservedFree;
            if (reserved)
                ++_reservedRunning;
            else
                ++_unreservedRunning;
            return Run(next.request, reserved);
        }

        /// <summary>
        /// Runs the request's coroutine step by step and frees its lane when it ends, even by an
        /// exception.
        /// </summary>
        IEnumerator Run(IDownloadPriorityRequest request, bool reserved)
        {
            var routine = request.ExecuteCoroutine();
            while (true)
            {
                bool moved;
                try
                {
                    moved = routine.MoveNext();
                }
                catch
                {
                    FreeLane(reserved);
                    throw;
                }
                if (!moved)
                    break;
                yield return routine.Current;
            }
            FreeLane(reserved);
        }

        void FreeLane(bool reserved)
        {
            if (reserved)
                --_reservedRunning;
            else
                --_unreservedRunning;
        }

        public void Dispose()
        {
            _queue.Clear();
        }
    }
}
