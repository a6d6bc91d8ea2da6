/*
 * MonoBehaviour base for models that notify Action<T> listeners and report whether they are empty.
 * RaiseEvent calls the listeners in subscription order. Subscribe or Unsubscribe calls made during
 * a raise go to a copy, which replaces the live list once the loop ends, so the loop never walks a
 * list that is changing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace BridaFen.MVP.Common
{
    public abstract class MonoEventModel<T> : MonoBehaviour, IEmptiableModel, IEventModel<T>
    {
        private List<Action<T>> _listeners;
        private List<Action<T>> _pending;
        private bool _firing;

        protected void RaiseEvent(T model)
        {
            if (_listeners == null) { return; }
            // A RaiseEvent triggered by a listener during a raise is dropped, not queued.
            if (_firing) { return; }

            _firing = true;

            try
            {
                for (int i = 0; i < _listeners.Count; i++)
                {
                    var item = _listeners[i];
                    if (item == null) { continue; }

                    // Each listener's exception is caught and discarded, so the remaining
                    // listeners still run.
                    try
                    {
                        item.Invoke(model);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {

                    }
                }

                if (_pending != null)
                {
                    // Example: with listeners [A, B], A subscribes C during a raise, so _pending
                    // becomes [A, B, C]. B still runs, C does not run this time, and afterwards
                    // the live list is [A, B, C].
                    _listeners = _pending;
                    _pending = null;
                }
            }
            finally
            {
                _firing = false;
            }
        }

        public abstract bool IsEmpty
        {
            get;
        }

        public void Subscribe(Action<T> action)
        {
            if (_firing)
            {
                if (_pending == null)
                {
                    _pending = new List<Action<T>>(_listeners);
                }
                _pending.Add(action);

                return;
            }

            if (_listeners == null)
            {
                _listeners = new List<Action<T>>();
            }
            _listeners.Add(action);
        }

        public void Unsubscribe(Action<T> action)
        {
            if (_listeners == null) { return; }

            if (_firing)
            {
                if (_pending == null)
                {
                    _pending = new List<Action<T>>(_listeners);
                }
                // List.Remove drops only the first equal delegate, so an action subscribed twice
                // needs two Unsubscribe calls.
                _pending.Remove(action);

                return;
            }

            _listeners.Remove (action);
        }
    }

}
