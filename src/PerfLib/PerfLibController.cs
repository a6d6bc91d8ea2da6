/*
 * Unity singleton that samples frame time every frame and memory usage every few seconds, feeding
 * each into its own anomaly detector using Western Electric rules and recording an event whenever
 * one fires. Detectors are built in Awake from the inspector fields, so changing the sample
 * settings later does not change window sizes. It also exposes the latest heap size, system memory
 * size and generation-0 GC count for analytics. The obsolete PascalCase members forward to the
 * serialized fields, and FormerlySerializedAs keeps values saved under the old names.
 */
using BridaFen.Common.Singleton;
using BridaFen.NativeMemoryStat;
using BridaFen.PerfLib.Profiling;
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace BridaFen.PerfLib
{
    public class PerfLibController : Singleton<PerfLibController>, IMemoryChecker
    {
        [Obsolete( "Use verbose instead of Verbose" )]
        public bool Verbose { get { return verbose; } set { verbose = value; } }
        [Obsolete( "Use heapSampleLength instead of HeapSampleFrequency" )]
        public float HeapSampleFrequency { get { return heapSampleFrequency; } set { heapSampleFrequency = value; } }
        [Obsolete( "Use heapSampleLength instead of HeapSampleLength" )]
        public float HeapSampleLength { get { return heapSampleLength; } set { heapSampleLength = value; } }
        [Obsolete( "Use frameTimeSampleLength instead of FrameTimeSampleLength" )]
        public float FrameTimeSampleLength { get { return frameTimeSampleLength; } set { frameTimeSampleLength = value; } }

        [Obsolete( "Use FrameTimeDetector instead of frameTimeDetector" )]
        public IAnomalyDetector frameTimeDetector { get { return FrameTimeDetector; } }
        [Obsolete( "Use HeapDetector instead of heapDetector" )]
        public IAnomalyDetector heapDetector { get { return HeapDetector; } }


        [FormerlySerializedAs( "Verbose" )]
        public bool verbose;
        [FormerlySerializedAs( "HeapSampleFrequency" )]
        public float heapSampleFrequency = 3;
        [FormerlySerializedAs( "HeapSampleLength" )]
        public float heapSampleLength = 60;
        [FormerlySerializedAs( "FrameTimeSampleLength" )]
        public float frameTimeSampleLength = 10;

        public PerfLibController()
        { }

        public IAnomalyDetector FrameTimeDetector { get; private set; }
        public IAnomalyDetector HeapDetector { get; private set; }

        public int SystemMemorySize { get { return _systemMemorySize; } }
        public long HeapSize { get { return _heapSize; } }
        public int GcCount { get { return _gcCount; } }

        int _systemMemorySize;
        long _heapSize;
        int _gcCount;
        /// <summary>
        /// Counts down by unscaled frame time and starts at 0, so the first Update takes a heap
        /// reading.
        /// </summary>
        float _timeUntilHeapRecord;

        void Awake()
        {
            SetupFrameTime();
            SetupHeap();
            _systemMemorySize = SystemInfo.systemMemorySize;
        }

        public void Reset()
        {
            // Only the detectors are cleared; the heap countdown and cached memory values are
            // kept.
            if ( FrameTimeDetector != null ) {
                FrameTimeDetector.Reset();
            }
            if ( HeapDetector != null ) {
                HeapDetector.Reset();
            }
        }

        void Update()
        {
            var frameTime = Time.unscaledDeltaTime;
            RecordFrameTime( frameTime );
            RecordHeap( frameTime );
        }

        void SetupFrameTime()
        {
            // we get one reading per frame, so we'll cache the number of frames needed to fill up the sample length
            var samplesLength = (uint)( 30 /*frames*/ * frameTimeSampleLength );
            // e.g. the default 10 seconds gives a 300-sample window; the rules need at least 9, so
            // a value under 0.3 makes Push throw.
            FrameTimeDetector = new AnomalyDetector( new WesternElectricRules(), samplesLength );
            FrameTimeDetector.AnomalyDetected += HandleFrameTimeAnomalyDetected;
        }

        void SetupHeap()
        {
            // we get N readings per heapSampleLength seconds, so we'll cache the number of frames needed to fill up the sample length
            var heapSampleFrequency = heapSampleLength / this.heapSampleFrequency;
            // e.g. 60 / 3 gives 20 samples; the cast truncates, so 26 / 3 gives 8, below the 9 the
            // rules need, and Push would throw.
            var samplesLength = (uint)heapSampleFrequency;
            HeapDetector = new AnomalyDetector( new WesternElectricRules(), samplesLength );
            HeapDetector.AnomalyDetected += HandleHeapAnomalyDetected;
        }

        void RecordFrameTime( float frameTime /*in seconds*/ )
        {
            FrameTimeDetector.Push( frameTime * 1000 /* to milliseconds */ );
        }



        void RecordHeap( float frameTime /*in seconds*/ )
        {
            _timeUntilHeapRecord -= frameTime;
            if ( _timeUntilHeapRecord <= 0 ) {
                _timeUntilHeapRecord = heapSampleFrequency;

                _gcCount = GC.CollectionCount( 0 );

                // Record heap size in MB
                _heapSize = NativeMemoryStat.NativeMemoryStat.GetMemoryUsage();
                // A zero reading is never pushed into the heap statistics, though HeapSize still
                // reports it.
                if ( _heapSize == 0 ) {
                    return;
                }
                const int BYTES_PER_MB = 1048576;
                // e.g. 52428800 bytes is pushed as 50.
                HeapDetector.Push( _heapSize / (float)BYTES_PER_MB );
            }
        }

        void HandleFrameTimeAnomalyDetected( IAnomalyDetector detector )
        {
            var stats = detector.Stats;
            // Milliseconds here because RecordFrameTime scales seconds by 1000 before pushing.
            var frameTime = stats.Last; // milliseconds
            Recorder.RecordEvent( "FrameTimeAnomaly", 1, "PerfLib", frameTime );
            if ( !verbose ) {
                return;
            }
        }

        void HandleHeapAnomalyDetected( IAnomalyDetector detector )
        {
            var stats = detector.Stats;
            var heapSize = stats.Last; // megabytes
            Recorder.RecordEvent( "HeapAnomaly", 1, "PerfLib", heapSize );
            if ( !verbose ) {
                return;
            }
        }
    }
}
