/*
 * Plain C# observer base: listeners register through Subscribe and receive the model passed to
 * RaiseEvent, which does nothing when nobody is subscribed.
 */
using System;

namespace BridaFen.MVP.Common
{
    public abstract class EventModel<T> : IEventModel<T>
    {
        protected event Action<T> _mainEvent;

        protected void RaiseEvent(T model)
        {
            if (_mainEvent != null)
            {
                _mainEvent (model);
            }
        }
        /// <summary>
        /// Removes every subscriber at once.
        /// </summary>
        protected void ClearEvent()
        {
            _mainEvent = null;
        }

        public void Subscribe(Action<T> action)
        {
            _mainEvent += action;
        }

        public void Unsubscribe(Action<T> action)
        {
            _mainEvent -= action;
        }
    }
}
