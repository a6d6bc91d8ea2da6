using System;

namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// Times one span in ticks (100 ns) of its time provider, which defaults to DateTime.UtcNow.
    /// Time spent paused is counted in PauseTime and left out of Elapsed.
    /// </summary>
    public class PerfTimer
    {
        const long TICKS_PER_MICROSECOND = TimeSpan.TicksPerMillisecond / 1000;

        public readonly string name;

        readonly Func<long> _timeProvider;

        long _startTime;
        long _stopTime;
        long _pauseStart;
        long _pauseTime;
        bool _started;
        bool _running;
        bool _paused;

        public PerfTimer( string name, Func<long> timeProvider )
        {
            this.name = name;
            _timeProvider = timeProvider ?? ( () => DateTime.UtcNow.Ticks );
        }

        public long StartTime { get { return _startTime; } }

        /// <summary>
        /// 0 until the timer is stopped.
        /// </summary>
        public long StopTime { get { return _stopTime; } }

        /// <summary>
        /// Running time less paused time, up to now while the timer runs; 0 before Start.
        /// </summary>
        public long Elapsed {
            get {
                if ( !_started ) {
                    return 0L;
                }
                long end = _running ? _timeProvider() : _stopTime;
                return end - _startTime - PauseTimeAt( end );
            }
        }

        public long ElapsedMicro { get { return Elapsed / TICKS_PER_MICROSECOND; } }
        public long ElapsedMilli { get { return Elapsed / TimeSpan.TicksPerMillisecond; } }

        /// <summary>
        /// Total time paused, including a pause still going on.
        /// </summary>
        public long PauseTime {
            get { return _paused ? PauseTimeAt( _timeProvider() ) : _pauseTime; }
        }

        public long PauseTimeMicro { get { return PauseTime / TICKS_PER_MICROSECOND; } }
        public long PauseTimeMilli { get { return PauseTime / TimeSpan.TicksPerMillisecond; } }

        /// <summary>
        /// Starts again from zero, even when already running.
        /// </summary>
        public void Start()
        {
            _startTime = _timeProvider();
            _stopTime = 0L;
            _pauseTime = 0L;
            _paused = false;
            _started = true;
            _running = true;
        }

        /// <summary>
        /// Does nothing unless running; a pause still going on ends here.
        /// </summary>
        public void Stop()
        {
            if ( !_running ) {
                return;
            }
            UnPause();
            _stopTime = _timeProvider();
            _running = false;
        }

        public void Pause()
        {
            if ( !_running || _paused ) {
                return;
            }
            _pauseStart = _timeProvider();
            _paused = true;
        }

        public void UnPause()
        {
            if ( !_paused ) {
                return;
            }
            _pauseTime = PauseTimeAt( _timeProvider() );
            _paused = false;
        }

        long PauseTimeAt( long now )
        {
            return _paused ? _pauseTime + ( now - _pauseStart ) : _pauseTime;
        }
    }
}
