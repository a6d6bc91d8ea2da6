/*
 * Feeds each pushed value into a windowed RunningStat, asks the supplied rules whether the updated
 * statistics show an anomaly, and if so counts it and raises AnomalyDetected with itself as
 * sender. Reset clears the window and the count.
 */
using BridaFen.PerfLib;
using System;

namespace BridaFen.PerfLib
{
    public class AnomalyDetector : IAnomalyDetector
    {
        protected IAnomalyRules _rules;

        public AnomalyDetector( IAnomalyRules rules, uint windowSize )
        {
            Stats = new RunningStat( windowSize );
            _rules = rules;
        }

        public event Action<IAnomalyDetector> AnomalyDetected;

        public RunningStat Stats { get; protected set; }

        public int AnomalyCount { get; private set; }

        public void Reset()
        {
            if ( Stats != null ) {
                Stats.Reset();
            }
            AnomalyCount = 0;
        }

        public void Push( float newValue )
        {
            Stats.Push( newValue );
            if ( _rules.HasAnomaly( Stats ) ) {
                OnAnomalyDetected();
            }
        }

        protected void OnAnomalyDetected()
        {
            AnomalyCount += 1;
            if ( AnomalyDetected != null ) {
                AnomalyDetected( this );
            }
        }
    }
}
