using System.Collections.Generic;
using System.Threading;
using BridaFen.Concurrency.Thread.Internal;

namespace BridaFen.Concurrency.Thread {
    /// <summary>
    /// Ticks every registered context on one background thread, one step of each of their
    /// coroutines per pass.
    /// </summary>
    public class ThreadConcurrencyRunner
    {
        private const int TickIntervalMilliseconds = 1;

        private readonly List<ThreadConcurrencyContext> _contexts;
        private readonly System.Threading.Thread _thread;

        public ThreadConcurrencyRunner()
        {
            _contexts = new List<ThreadConcurrencyContext>();
            _thread = new System.Threading.Thread(Run);
            _thread.IsBackground = true;
            _thread.Name = "ThreadConcurrencyRunner";
            _thread.Start();
        }

        public void RegisterContext(ThreadConcurrencyContext context)
        {
            lock(_contexts)
            {
                if (!_contexts.Contains(context))
                {
                    _contexts.Add(context);
                }
            }
        }

        public void UnregisterContext(ThreadConcurrencyContext context)
        {
            lock(_contexts)
            {
                _contexts.Remove(context);
            }
        }

        private void Run()
        {
            while (true)
            {
                // A copy is ticked so that a context may register or unregister (its Dispose does)
                // from inside a step.
                ThreadConcurrencyContext[] contexts;
                lock(_contexts)
                {
                    contexts = _contexts.ToArray();
                }

                foreach (var context in contexts)
                {
                    context.Tick();
                }
                System.Threading.Thread.Sleep(TickIntervalMilliseconds);
            }
        }
    }
}
