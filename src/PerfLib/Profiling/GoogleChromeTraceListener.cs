/*
 * The constructor subscribes to Recorder.RecorderStarted and attaches at once if a recorder is
 * already running. Each stopped timer and recorded event becomes a JSON string kept in a locked
 * list that is never cleared, so the trace grows for the whole session. A background thread
 * answers every request on the local prefix with all events collected so far. Dispose detaches the
 * handlers and closes the listener, after which GetContext fails or IsListening turns false and
 * the serving loop ends.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// Collects the recorder's timers and events as Chrome trace events ("X" spans and "i"
    /// instants, in microseconds from the recording's start) and serves them as a JSON trace on
    /// http://127.0.0.1:port/ for chrome://tracing.
    /// </summary>
    public class GoogleChromeTraceListener : IDisposable
    {
        private readonly List<string> _events = new List<string>();
        private readonly HttpListener _http = new HttpListener();
        private readonly Thread _thread;
        /// <summary>
        /// The recorder state whose StartTime Micro subtracts and whose handlers Dispose removes.
        /// </summary>
        private IRecorderState _state;

        public GoogleChromeTraceListener( int port )
        {
            Recorder.RecorderStarted += OnRecorderStarted;
            if ( Recorder.CurrentState != null ) {
                OnRecorderStarted( Recorder.CurrentState );
            }
            _http.Prefixes.Add( string.Format( "http://127.0.0.1:{0}/", port ) );
            _http.Start();
            _thread = new Thread( Serve ) { IsBackground = true, Name = "GoogleChromeTraceListener" };
            _thread.Start();
        }

        private void OnRecorderStarted( IRecorderState state )
        {
            _state = state;
            state.TimerStopped += OnTimerStopped;
            state.EventRecorded += OnEventRecorded;
        }

        private long Micro( long ticks )
        {
            // Ticks are 100 ns, so dividing by 10 gives microseconds. For example, 25,000 ticks
            // after StartTime gives 2500.
            return ( ticks - _state.StartTime ) / 10;
        }

        private void OnTimerStopped( PerfTimer timer )
        {
            // ElapsedMicro is used as the duration as it is. pid and tid are fixed at 1, so every
            // span lands on the same track.
            Add( string.Format( "{{\"name\":\"{0}\",\"ph\":\"X\",\"ts\":{1},\"dur\":{2},\"pid\":1,\"tid\":1}}",
                Escape( timer.name ), Micro( timer.StartTime ), timer.ElapsedMicro ) );
        }

        private void OnEventRecorded( PerfEvent perfEvent )
        {
            Add( string.Format( "{{\"name\":\"{0}\",\"cat\":\"{1}\",\"ph\":\"i\",\"ts\":{2},\"pid\":1,\"tid\":1}}",
                Escape( perfEvent.name ), Escape( perfEvent.category ?? "" ), Micro( perfEvent.timestamp ) ) );
        }

        private void Add( string traceEvent )
        {
            // This lock is shared with Serve, which reads the list on its own thread.
            lock ( _events ) {
                _events.Add( traceEvent );
            }
        }

        private static string Escape( string text )
        {
            // Backslashes are doubled first so the escapes added for quotes are not doubled again.
            // For example, a"b becomes a\"b.
            return text.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" );
        }

        private void Serve()
        {
            while ( _http.IsListening ) {
                HttpListenerContext context;
                try {
                    // Blocks until a request arrives. Any exception ends the thread, which is how
                    // closing the listener stops it.
                    context = _http.GetContext();
                } catch ( Exception ) {
                    return;
                }
                string json;
                lock ( _events ) {
                    // The snapshot is taken under the lock, so events added while the response is
                    // being written do not disturb it.
                    json = "{\"traceEvents\":[" + string.Join( ",", _events.ToArray() ) + "]}";
                }
                var bytes = Encoding.UTF8.GetBytes( json );
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write( bytes, 0, bytes.Length );
                // Every request, whatever its path or method, gets the full trace as JSON.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Recorder.RecorderStarted -= OnRecorderStarted;
            if ( _state != null ) {
                _state.TimerStopped -= OnTimerStopped;
                _state.EventRecorded -= OnEventRecorded;
            }
            _http.Close();
        }
    }
}
