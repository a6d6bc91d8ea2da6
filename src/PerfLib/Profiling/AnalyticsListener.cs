/*
 * Builds one analytics dictionary per recorder context: on each context switch the dictionary for
 * the outgoing context is finished with durations, frame-time and heap statistics and memory
 * figures, handed to AnalyticsProduced, and a fresh one is started for the incoming context.
 * Between switches, recorded events are tallied per category-and-name key and the first elapsed
 * time of each named timer is kept, both in dictionaries nested inside the current analytics. The
 * detectors are reset at every switch, so their statistics cover one context. It listens to one
 * recorder at a time and unsubscribes when that recorder stops or the listener is disposed.
 */
using System;
using System.Collections.Generic;
using Math = System.Math;

namespace BridaFen.PerfLib.Profiling
{
    public class AnalyticsListener : IDisposable
    {
        /// <summary>
        /// Keys of the dictionary passed to AnalyticsProduced; lookups in it ignore case.
        /// </summary>
        public const string KEY_CONTEXT = "current_scene";
        public const string KEY_CONTEXT_ID = "current_intance_id";
        public const string KEY_PREVIOUS = "previous_scene";
        public const string KEY_PREVIOUS_ID = "previous_instance_id";
        public const string KEY_NEXT = "next_scene";
        public const string KEY_NEXT_ID = "next_instance_id";
        public const string KEY_DURATION = "duration";
        public const string KEY_PAUSE_DURATION = "pause_duration";

        public const string KEY_EVENT_COUNTS = "events";
        public const string KEY_PAYLOAD = "payload";

        public const string KEY_FRAME_TIME_MEAN = "frame_time_mean";
        public const string KEY_FRAME_TIME_STD_DEV = "frame_time_stdev";

        public const string KEY_HEAP_SIZE_MEAN = "heap_size_mean";
        public const string KEY_HEAP_SIZE_STD_DEV = "heap_size_stdev";


        public const string KEY_TIMERS = "timers";
        public const string KEY_MEM_SYSTEM_SIZE = "mem_system_size";
        public const string KEY_MEM_HEAP_SIZE = "mem_heap_size";
        public const string KEY_MEM_GC_COUNT = "mem_gc_count";

        /// <summary>
        /// Raised with a Dictionary&lt;string, object&gt; whose events and timers entries are
        /// themselves dictionaries.
        /// </summary>
        public event Action<object> AnalyticsProduced;

        IRecorderState _recorder;

        IMemoryChecker _memoryChecker;

        IAnomalyDetector _frameTimeDetector;

        IAnomalyDetector _heapDetector;

        IPerfContext _context;

        Dictionary<string, object> _analytics;

        Dictionary<string, int> _eventsCounts;

        Dictionary<string, long> _timers;


        public AnalyticsListener( IRecorderState recorder, IMemoryChecker memoryChecker, IAnomalyDetector frameTimeDetector, IAnomalyDetector heapDetector )
        {
            // The memory checker and both detectors are required; a null recorder is allowed and
            // can be attached later through OnRecorderStarted.
            if ( memoryChecker == null ) {
                throw new NullReferenceException( "memoryChecker" );
            }

            if ( heapDetector == null ) {
                throw new NullReferenceException( "heapDetector" );
            }

            if ( frameTimeDetector == null ) {
                throw new NullReferenceException( "frameTimeDetector" );
            }

            _memoryChecker = memoryChecker;
            _frameTimeDetector = frameTimeDetector;
            _heapDetector = heapDetector;

            if ( recorder != null ) {
                OnRecorderStarted( recorder );
            }
        }
        
        public void Dispose()
        {
            // Only unsubscribes; the analytics of the current context are not emitted.
            HandleStopped();
        }

        public void OnRecorderStarted( IRecorderState recorder )
        {
            // Detaching from any earlier recorder first keeps handlers from firing twice or from
            // two recorders; the argument itself must not be null.
            if ( _recorder != null ) {
                _recorder.Stopped -= HandleStopped;
                _recorder.ContextSwitched -= HandleContextSwitched;
                _recorder.EventRecorded -= HandleEventRecorded;
                _recorder.TimerStopped -= HandleTimerStopped;
            }
            _recorder = recorder;
            _recorder.Stopped += HandleStopped;
            _recorder.ContextSwitched += HandleContextSwitched;
            _recorder.EventRecorded += HandleEventRecorded;
            _recorder.TimerStopped += HandleTimerStopped;
        }


        void HandleStopped()
        {
            if ( _recorder != null ) {
                _recorder.Stopped -= HandleStopped;
                _recorder.ContextSwitched -= HandleContextSwitched;
                _recorder.EventRecorded -= HandleEventRecorded;
                _recorder.TimerStopped -= HandleTimerStopped;
                _recorder = null;
            }
        }



        void HandleContextSwitched( IPerfContext previous, IPerfContext current )
        {
            // On the first switch there is no open dictionary, so nothing is emitted and only the
            // new context is set up.
            if ( _analytics != null ) {
                _analytics[ KEY_NEXT ] = current != null ? current.Name : null;
                _analytics[ KEY_NEXT_ID ] = current != null ? current.Id : null;
                // Duration and pause time come from the outgoing context, or 0 when there was
                // none.
                _analytics[ KEY_DURATION ] = previous != null ? previous.ElapsedMilli : 0L;
                _analytics[ KEY_PAUSE_DURATION ] = previous != null ? previous.PauseTimeMilli : 0L;

                _analytics[ KEY_FRAME_TIME_MEAN ] = Math.Round( _frameTimeDetector.Stats.Average, 2 );
                _analytics[ KEY_FRAME_TIME_STD_DEV ] = Math.Round( _frameTimeDetector.Stats.StdDev, 2 );

                _analytics[ KEY_MEM_HEAP_SIZE ] = _memoryChecker.HeapSize;
                _analytics[ KEY_MEM_SYSTEM_SIZE ] = _memoryChecker.SystemMemorySize;
                _analytics[ KEY_MEM_GC_COUNT ] = _memoryChecker.GcCount;
                _analytics[ KEY_HEAP_SIZE_MEAN ] = Math.Round( _heapDetector.Stats.Average, 2 );
                _analytics[ KEY_HEAP_SIZE_STD_DEV ] = Math.Round( _heapDetector.Stats.StdDev, 2 );
                _analytics[ KEY_FRAME_TIME_MEAN ] = Math.Round( _frameTimeDetector.Stats.Average, 2 );
                _analytics[ KEY_FRAME_TIME_STD_DEV ] = Math.Round( _frameTimeDetector.Stats.StdDev, 2 );

                _analytics[ KEY_HEAP_SIZE_MEAN ] = Math.Round( _heapDetector.Stats.Average, 2 );
                _analytics[ KEY_HEAP_SIZE_STD_DEV ] = Math.Round( _heapDetector.Stats.StdDev, 2 );

                if ( AnalyticsProduced != null ) {
                    AnalyticsProduced( _analytics );
                }
            }
            // The reset must follow the reads above, so the next dictionary's means and deviations
            // reflect only the new context.
            _heapDetector.Reset();
            _frameTimeDetector.Reset();
            _context = current;
            // A new dictionary is created rather than cleared because the previous one has been
            // handed to subscribers.
            _analytics = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );
            _analytics[ KEY_CONTEXT ] = _context != null ? _context.Name : null;
            _analytics[ KEY_CONTEXT_ID ] = _context != null ? _context.Id : null;
            _analytics[ KEY_PREVIOUS ] = previous != null ? previous.Name : null;
            _analytics[ KEY_PREVIOUS_ID ] = previous != null ? previous.Id : null;
            _analytics[ KEY_PAYLOAD ] = current != null ? current.Payload : null;
            _eventsCounts = new Dictionary<string, int>( StringComparer.OrdinalIgnoreCase );
            // The nested dictionaries are stored by reference, so later counts and timers show up
            // in this context's analytics without being re-added.
            _analytics[ KEY_EVENT_COUNTS ] = _eventsCounts;
            _timers = new Dictionary<string, long>( StringComparer.OrdinalIgnoreCase );
            _analytics[ KEY_TIMERS ] = _timers;
        }

        void HandleEventRecorded( PerfEvent perfEvent )
        {
            // Events recorded before the first context switch are dropped.
            if ( _eventsCounts == null ) {
                return;
            }
            
            string key = FormatKey( perfEvent.name, perfEvent.category );
            int value;
            if ( !_eventsCounts.TryGetValue( key, out value ) ) {
                value = 0;
            }
            // e.g. two events named Load in category IO raise the IO_Load count to 2.
            _eventsCounts[ key ] = value + 1;
        }

        void HandleTimerStopped( PerfTimer timer )
        {
            if ( _analytics == null ) {
                return;
            }
            if ( timer == null ) {
                throw new NullReferenceException( "Timer can't be null!" );
            }

            if ( _timers == null ) {
                _timers = new Dictionary<string, long>( StringComparer.OrdinalIgnoreCase );
            }
            // A repeated timer name keeps its first elapsed time and ignores later ones.
            if ( _timers.ContainsKey( timer.name ) ) {
                // Timers don't accumulate like events, only the first one recorded counts
                return;
            }
            _timers[ timer.name ] = timer.ElapsedMilli;
        }

        static string FormatKey( string eventName, string category )
        {
            // Without a category the key is the bare event name; e.g. Spike in category PerfLib
            // becomes PerfLib_Spike.
            if ( string.IsNullOrEmpty( category ) ) {
                return eventName;
            }
            return string.Format( "{0}_{1}", category, eventName );
        }
    }
}
