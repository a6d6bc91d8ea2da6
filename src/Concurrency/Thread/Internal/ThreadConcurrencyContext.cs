/*
 * Keeps a list of running coroutines and advances each one step per Tick, dropping any that end or
 * throw. StartCoroutine runs the first step at once on the calling thread. Only a coroutine that
 * yields is wrapped and queued; one that finishes or fails immediately just gets its callback.
 * Once queued, a coroutine's callback receives the exception or null when it stops. The list and
 * the cancel flag are guarded by a lock on the list, so StartCoroutine and Dispose can run while
 * another thread ticks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BridaFen.Concurrency.Thread.Internal {
    public class ThreadConcurrencyContext : IDisposable, IConcurrencyContext
    {
        /// <summary>
        /// Set by Dispose and read by Tick, both under the list lock.
        /// </summary>
        private bool _cancel;
        private readonly LinkedList<Coroutine> _coroutines;
        
        public ThreadConcurrencyContext(string name)
        {
            Name = name;
            _coroutines = new LinkedList<Coroutine>();
        }
        
        public event Action Disposed;
        
        public string Name { get; private set; }

        public void StartCoroutine(IEnumerator coroutine, Action<Exception> callback)
        {
            bool result = false;
            Exception exception = null;
            try
            {
                result = coroutine.MoveNext();
            }
            catch(Exception e) {
                exception = e;
            }

            if (null != exception || !result)
            {
                if (null != callback)
                {
                    callback(exception);
                }
                return;
            }

            var nested = new Coroutine(coroutine, callback);
            // Only the list change is locked; the first step above ran outside the lock.
            lock(_coroutines)
            {
                _coroutines.AddLast(nested);
            }
        }

        public void Tick()
        {
            lock(_coroutines)
            {
                if (_cancel)
                {
                    // Cancelled coroutines are dropped without any final callback.
                    _coroutines.Clear();
                    return;
                }

                if (0 == _coroutines.Count)
                {
                    return;
                }

                // next is read before the step, so removing current doesn't break the walk.
                for(LinkedListNode<Coroutine> current = _coroutines.First, next; null != current; current = next)
                {
                    next = current.Next;
                    bool result = false;
                    Exception exception = null;
                    try
                    {
                        // A thrown exception has already reached the callback inside
                        // Coroutine.MoveNext, so here the coroutine is simply dropped.
                        result = current.Value.MoveNext();
                    }
                    catch(Exception e) {
                        exception = e;
                    }
                    
                    if (!result || null != exception)
                    {
                        _coroutines.Remove(current);
                    }
                }
            }
        }
        
        public void Dispose()
        {
            lock(_coroutines)
            {
                _cancel = true;
            }
            
            // Raised outside the lock; the factory uses it to unregister the context from its
            // runner.
            if (null != Disposed)
            {
                Disposed();
            }
        }
        
        /// <summary>
        /// Calls the callback once the nested coroutine ends or throws, then rethrows the failure
        /// so Tick removes it.
        /// </summary>
        private class Coroutine : IEnumerator
        {
            private readonly IEnumerator _nestedCoroutine;
            private readonly Action<Exception> _callback;
            
            public Coroutine(IEnumerator nestedCoroutine, Action<Exception> callback)
            {
                _nestedCoroutine = nestedCoroutine;
                _callback = callback;
            }
                        
            object IEnumerator.Current {
                get { return _nestedCoroutine.Current; }
            }
            
            public bool MoveNext()
            {
                bool result = false;
                Exception exception = null;
                try
                {
                    result = _nestedCoroutine.MoveNext();
                }
                catch(Exception e) {
                    exception = e;
                }

                if (null != exception || !result)
                {
                    if (null != _callback)
                    {
                        _callback(exception);
                    }
                    if (null != exception)
                    {
                        throw exception;
                    }
                    return false;
                }
                return true;
            }
            
            public void Reset()
            {
                _nestedCoroutine.Reset();
            }
        }
    }
    
    
}
