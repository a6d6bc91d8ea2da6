/*
 * Receives values through Push, exposes RunningStat statistics, raises AnomalyDetected, and can
 * Reset.
 */
using System;

namespace BridaFen.PerfLib
{
    public interface IAnomalyDetector
    {
        event Action<IAnomalyDetector> AnomalyDetected;

        RunningStat Stats { get; }

        void Push( float newValue );

        void Reset();
    }
}
