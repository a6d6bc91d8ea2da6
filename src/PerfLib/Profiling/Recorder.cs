using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.PerfLib.Profiling.Internal;

namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// The game's one recording of contexts, events and timers. Nothing is recorded while no
    /// recording is started, nor for a call whose level is above Recorder.level; actions and
    /// coroutines still run then, only untimed.
    /// </summary>
    public static class Recorder
    {
        /// <summary>
        /// Highest level that is recorded: 1 is the most important, larger numbers give more
        /// detail.
        /// </summary>
        public static int level = 1;

        /// <summary>
        /// Raised by StartRecorder with the new recording.
        /// </summary>
        public static event Action<IRecorderState> RecorderStarted;

        static RecorderState _state;

        /// <summary>
        /// The running recording, or null when none is started.
        /// </summary>
        public static IRecorderState CurrentState { get { return _state; } }

        /// <summary>
        /// Stops any running recording and starts a new one. The time provider gives ticks and
        /// defaults to DateTime.UtcNow.Ticks.
        /// </summary>
        public static void StartRecorder( string name, object payload = null, Func<long> timeProvider = null )
        {
            StopRecorder();
            _state = new RecorderState( name, payload, timeProvider );
            if ( RecorderStarted != null ) {
                RecorderStarted( _state );
            }
        }

        /// <summary>
        /// Closes the open context, drops the running timers and raises Stopped.
        /// </summary>
        public static void StopRecorder()
        {
            RecorderState state = _state;
            if ( state == null ) {
                return;
            }
            _state = null;
            state.Stop();
        }

        /// <summary>
        /// Pauses the recording, its context and its running timers, as while the app is in the
        /// background.
        /// </summary>
        public static void PauseRecorder()
        {
            if ( _state != null ) {
                _state.Pause();
            }
        }

        public static void UnPauseRecorder()
        {
            if ( _state != null ) {
                _state.UnPause();
            }
        }

        /// <summary>
        /// Closes the open context and opens a new one; returns null when no recording is started.
        /// </summary>
        public static IPerfContext SwitchContext( string name, object payload = null )
        {
            return _state != null ? _state.SwitchContext( name, payload ) : null;
        }

        public static void RecordEvent( string name, int level, string category = null, object payload = null )
        {
            RecorderState state = ActiveState( level );
            if ( state != null ) {
                state.RecordEvent( name, category, payload );
            }
        }

        /// <summary>
        /// Starts the timer for name and category; one already running under both is started again.
        /// </summary>
        public static void StartTimer( string name, int level, string category = null )
        {
            RecorderState state = ActiveState( level );
            if ( state != null ) {
                state.StartTimer( name, category );
            }
        }

        /// <summary>
        /// Stops the timer for name and category and reports it; does nothing when none runs. The
        /// level is not checked again, so a timer started before a change of level still stops.
        /// </summary>
        public static void StopTimer( string name, int level, string category = null )
        {
            if ( _state != null ) {
                _state.StopTimer( name, category );
            }
        }

        public static void RecordAction( string name, int level, Action action )
        {
            RecordAction( name, level, null, action );
        }

        /// <summary>
        /// Runs the action under a timer of its own, which is reported even when the action
        /// throws.
        /// </summary>
        public static void RecordAction( string name, int level, string category, Action action )
        {
            RecorderState state = ActiveState( level );
            PerfTimer timer = state != null ? state.BeginTimer( name ) : null;
            try {
                action();
            } finally {
                if ( timer != null ) {
                    state.EndTimer( timer );
                }
            }
        }

        /// <summary>
        /// Wraps a coroutine so that it runs under a timer of its own, from its first step until it
        /// ends.
        /// </summary>
        public static IEnumerator RecordCoroutine( string name, int level, string category, IEnumerator coroutine )
        {
            RecorderState state = ActiveState( level );
            PerfTimer timer = state != null ? state.BeginTimer( name ) : null;
            try {
                while ( coroutine.MoveNext() ) {
                    yield return coroutine.Current;
                }
            } finally {
                if ( timer != null ) {
                    state.EndTimer( timer );
                }
            }
        }

        static RecorderState ActiveState( int callLevel )
        {
            return callLevel <= level ? _state : null;
        }

        class RecorderState : IRecorderState
        {
            readonly Func<long> _timeProvider;
            // The whole recording is timed as a context of its own, which gives StartTime.
            readonly PerfContext _session;
            readonly Dictionary<Tuple<string, string>, PerfTimer> _namedTimers = new Dictionary<Tuple<string, string>, PerfTimer>();
            readonly List<PerfTimer> _runningTimers = new List<PerfTimer>();

            PerfContext _context;
            bool _paused;

            public RecorderState( string name, object payload, Func<long> timeProvider )
            {
                _timeProvider = timeProvider ?? ( () => DateTime.UtcNow.Ticks );
                _session = new PerfContext( NewId(), name, payload, _timeProvider );
            }

            public event Action Stopped;
            public event Action<IPerfContext, IPerfContext> ContextSwitched;
            public event Action<PerfEvent> EventRecorded;
            public event Action<PerfTimer> TimerStopped;

            public long StartTime { get { return _session.StartTime; } }

            public IPerfContext Context { get { return _context; } }

            public IPerfContext SwitchContext( string name, object payload )
            {
                var next = new PerfContext( NewId(), name, payload, _timeProvider );
                if ( _paused ) {
                    next.Pause();
                }
                CloseContext( next );
                return next;
            }

            public void Stop()
            {
                if ( _context != null ) {
                    CloseContext( null );
                }
                for ( int i = 0; i < _runningTimers.Count; ++i ) {
                    _runningTimers[ i ].Stop();
                }
                _runningTimers.Clear();
                _namedTimers.Clear();
                _session.Close();
                if ( Stopped != null ) {
                    Stopped();
                }
            }

            public void Pause()
            {
                if ( _paused ) {
                    return;
                }
                _paused = true;
                _session.Pause();
                if ( _context != null ) {
                    _context.Pause();
                }
                for ( int i = 0; i < _runningTimers.Count; ++i ) {
                    _runningTimers[ i ].Pause();
                }
            }

            public void UnPause()
            {
                if ( !_paused ) {
                    return;
                }
                _paused = false;
                _session.UnPause();
                if ( _context != null ) {
                    _context.UnPause();
                }
                for ( int i = 0; i < _runningTimers.Count; ++i ) {
                    _runningTimers[ i ].UnPause();
                }
            }

            public void RecordEvent( string name, string category, object payload )
            {
                if ( EventRecorded != null ) {
                    EventRecorded( new PerfEvent( name, category, _timeProvider(), payload ) );
                }
            }

            public void StartTimer( string name, string category )
            {
                var key = Tuple.Create( category ?? string.Empty, name );
                PerfTimer running;
                if ( _namedTimers.TryGetValue( key, out running ) ) {
                    _runningTimers.Remove( running );
                }
                _namedTimers[ key ] = BeginTimer( name );
            }

            public void StopTimer( string name, string category )
            {
                var key = Tuple.Create( category ?? string.Empty, name );
                PerfTimer timer;
                if ( _namedTimers.TryGetValue( key, out timer ) ) {
                    _namedTimers.Remove( key );
                    EndTimer( timer );
                }
            }

            public PerfTimer BeginTimer( string name )
            {
                var timer = new PerfTimer( name, _timeProvider );
                timer.Start();
                if ( _paused ) {
                    timer.Pause();
                }
                _runningTimers.Add( timer );
                return timer;
            }

            /// <summary>
            /// Reports the timer unless the recording has stopped or dropped it since it began.
            /// </summary>
            public void EndTimer( PerfTimer timer )
            {
                if ( !_runningTimers.Remove( timer ) ) {
                    return;
                }
                timer.Stop();
                if ( TimerStopped != null ) {
                    TimerStopped( timer );
                }
            }

            void CloseContext( PerfContext next )
            {
                PerfContext previous = _context;
                if ( previous != null ) {
                    previous.Close();
                }
                _context = next;
                if ( ContextSwitched != null ) {
                    ContextSwitched( previous, next );
                }
            }

            static string NewId()
            {
                return Guid.NewGuid().ToString();
            }
        }
    }
}
