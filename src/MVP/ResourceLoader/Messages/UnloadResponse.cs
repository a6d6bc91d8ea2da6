/*
 * Holds the progress of one unload request and notifies subscribers whenever it changes. A loader
 * moves it through states with Update. Reaching Unloaded or AlreadyUnloaded, or any update that
 * carries an error, marks it done. Subscribe raises the event at once, so a late subscriber still
 * sees the current state.
 */
using System;

namespace BridaFen.MVP.ResourceLoader.Messages
{
    public class UnloadResponse
    {
        private UnloadState _currentState = UnloadState.None;
        private string _errorMessage = null;
        private bool _isDone = false;

        private event Action<UnloadResponse> _updateEvent;

        public UnloadResponse(UnloadState state)
        {
            _currentState = state;
        }
        /// <summary>
        /// Used for requests that fail before any loader runs, so the response starts out already
        /// done.
        /// </summary>
        public UnloadResponse(UnloadState state, string error)
        {
            _currentState = state;
            _errorMessage = error;
            _isDone = true;
        }

        public void Update(UnloadState state)
        {
            _currentState = state;

            if (state == UnloadState.AlreadyUnloaded || state == UnloadState.Unloaded)
            {
                _isDone = true;
            }

            RaiseEvent();
        }
        public void Update(UnloadState state, string error)
        {
            _currentState = state;
            _errorMessage = error;
            _isDone = true;

            RaiseEvent();
        }
        /// <summary>
        /// Resets only the state; Error and IsDone keep their values.
        /// </summary>
        public void Clear()
        {
            _currentState = UnloadState.None;
        }

        public UnloadState CurrentState { get { return _currentState; } }
        public string Error { get { return _errorMessage; } }
        public bool IsDone { get { return _isDone; } }

        private void RaiseEvent()
        {
            if (_updateEvent != null)
            {
                _updateEvent(this);
            }
        }

        public void Subscribe(Action<UnloadResponse> action)
        {
            _updateEvent += action;
            // Raises the event for every subscriber, not only the new one, so earlier handlers run
            // again with the same state.
            RaiseEvent();
        }
        public void Unsubscribe(Action<UnloadResponse> action)
        {
            _updateEvent -= action;
        }
    }
}
