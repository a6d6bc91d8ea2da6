using System;
using System.Collections.Generic;
using BridaFen.PerfLib.Internal;

namespace BridaFen.PerfLib
{
    /// <summary>
    /// Mean and standard deviation of the last WindowSize samples. Older samples drop out of the
    /// window as new ones are pushed.
    /// </summary>
    public class RunningStat
    {
        readonly CircularBuffer<float> _samples;
        readonly List<float> _window = new List<float>();

        float _average;
        float _stdDev;
        // The statistics are worked out again from the window itself on the first read after a
        // push, so no rounding error builds up however many samples go through.
        bool _dirty;

        public RunningStat( uint windowSize )
        {
            if ( windowSize == 0 ) {
                throw new ArgumentException( "windowSize must be greater than 0" );
            }
            _samples = new CircularBuffer<float>( windowSize );
        }

        public uint WindowSize { get { return (uint)_samples.Buffer.Length; } }

        /// <summary>
        /// Number of samples in the window: the samples pushed since the last Reset, up to
        /// WindowSize.
        /// </summary>
        public int Count { get { return (int)Math.Min( _samples.Count, _samples.Buffer.Length ); } }

        /// <summary>
        /// The newest sample, or 0 when the window is empty.
        /// </summary>
        public float Last { get { return Count > 0 ? _samples.Last : 0f; } }

        /// <summary>
        /// Mean of the window, or 0 when it is empty.
        /// </summary>
        public float Average {
            get {
                Update();
                return _average;
            }
        }

        /// <summary>
        /// Sample standard deviation (divided by Count - 1) of the window, or 0 with fewer than two
        /// samples.
        /// </summary>
        public float StdDev {
            get {
                Update();
                return _stdDev;
            }
        }

        public void Push( float newValue )
        {
            _samples.Push( newValue );
            _dirty = true;
        }

        public void Reset()
        {
            _samples.Reset();
            _average = 0f;
            _stdDev = 0f;
            _dirty = false;
        }

        /// <summary>
        /// Fills items with the newest n samples, oldest first; n is clamped to Count.
        /// </summary>
        public void GetLastNItems( int n, List<float> items )
        {
            n = Math.Min( n, Count );
            if ( n <= 0 ) {
                items.Clear();
                return;
            }
            _samples.GetLastNItems( n, items );
        }

        void Update()
        {
            if ( !_dirty ) {
                return;
            }
            _dirty = false;

            int count = Count;
            GetLastNItems( count, _window );
            // Two passes in double: the mean first, then the squared distances from it.
            double sum = 0.0;
            for ( int i = 0; i < count; ++i ) {
                sum += _window[ i ];
            }
            double mean = sum / count;
            double squares = 0.0;
            for ( int i = 0; i < count; ++i ) {
                double delta = _window[ i ] - mean;
                squares += delta * delta;
            }
            _average = (float)mean;
            _stdDev = count > 1 ? (float)Math.Sqrt( squares / ( count - 1 ) ) : 0f;
        }
    }
}
