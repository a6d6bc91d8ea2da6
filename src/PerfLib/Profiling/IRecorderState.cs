using System;

namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// A running recording: its start time in ticks, the open context and what it reports.
    /// </summary>
    public interface IRecorderState
    {
        /// <summary>
        /// Raised once when the recording stops, after the last context is closed.
        /// </summary>
        event Action Stopped;

        /// <summary>
        /// Raised with the closed context (null on the first switch) and the new one (null when
        /// the recording stops).
        /// </summary>
        event Action<IPerfContext, IPerfContext> ContextSwitched;

        event Action<PerfEvent> EventRecorded;

        event Action<PerfTimer> TimerStopped;

        long StartTime { get; }

        /// <summary>
        /// The open context, or null before the first switch.
        /// </summary>
        IPerfContext Context { get; }
    }
}
