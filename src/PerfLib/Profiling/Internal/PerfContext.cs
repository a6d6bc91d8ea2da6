/*
 * Named, identified scope whose lifetime is measured by an internal PerfTimer started on
 * construction; pause, resume and close forward to that timer, and the timing properties read from
 * it. An optional time provider is handed to the timer as its clock.
 */
using System;

namespace BridaFen.PerfLib.Profiling.Internal
{
    public class PerfContext : IPerfContext
    {
        readonly string id;
        readonly string name;
        readonly object payload;

        readonly PerfTimer _timer;

        public PerfContext( string id, string name, object payload, Func<long> timeProvider = null )
        {
            this.id = id;
            this.name = name;
            this.payload = payload;
            _timer = new PerfTimer( null, timeProvider );
            // Timing starts here, so a context measures from its creation until Close.
            _timer.Start();
        }

        public string Id { get { return id; } }
        public string Name { get { return name; } }

        public long StartTime { get { return _timer.StartTime; } }
        public long StopTime { get { return _timer.StopTime; } }
        public long Elapsed { get { return _timer.Elapsed; } }
        public long ElapsedMicro { get { return _timer.ElapsedMicro; } }
        public long ElapsedMilli { get { return _timer.ElapsedMilli; } }
        public long PauseTime { get { return _timer.PauseTime; } }
        public long PauseTimeMirco { get { return _timer.PauseTimeMicro; } }
        public long PauseTimeMilli { get { return _timer.PauseTimeMilli; } }

        public object Payload {
            get { return payload; }
        }

        public void Pause()
        {
            _timer.Pause();
        }

        public void UnPause()
        {
            _timer.UnPause();
        }
        
        public void Close()
        {
            _timer.Stop();
        }
    }
}
