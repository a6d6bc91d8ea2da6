/*
 * Carries the state, content or error of one load and notifies subscribers on each change. Updates
 * that carry content or an error, and the error constructor, mark it done. State-only updates and
 * the state-only constructor leave it unfinished, so pollers such as BaseAutomaticLoader keep
 * waiting.
 */
using System;
using UnityEngine;

namespace BridaFen.MVP.ResourceLoader.Messages
{
    public class LoadResponse
    {
        LoadState _currentState;
        string _errorMessage;
        UnityEngine.Object _content;
        bool _isDone;

        event Action<LoadResponse> _updateEvent;

        public LoadResponse(LoadState state)
        {
            _currentState = state;
        }
        public LoadResponse(LoadState state, string error)
        {
            _currentState = state;
            _errorMessage = error;
            _isDone = true;
        }

        public void Update(LoadState state, UnityEngine.Object content)
        {
            _currentState = state;
            _content = content;
            _isDone = true;
            RaiseEvent();
        }
        public void Update(LoadState state, string error)
        {
            _currentState = state;
            _errorMessage = error;
            _isDone = true;
            RaiseEvent();
        }
        public void Update(LoadState state)
        {
            _currentState = state;
            RaiseEvent();
        }
        
        /// <summary>
        /// Resets only the state; IsDone, content and error keep their values.
        /// </summary>
        public void Clear()
        {
            _currentState = LoadState.None;
        }

        public LoadState CurrentState
        {
            get
            {
                return _currentState;
            }
        }
        public UnityEngine.Object Content
        {
            get
            {
                return _content;
            }
        }
        public string Error
        {
            get
            {
                return _errorMessage;
            }
        }
        public bool IsDone
        {
            get
            {
                return _isDone;
            }
        }

        protected void RaiseEvent()
        {
            if(_updateEvent != null)
            {
                _updateEvent.Invoke(this);
            }
        }

        /// <summary>
        /// All subscribers, including the new one, are invoked at once with the current state, so a
        /// late subscriber still sees earlier updates.
        /// </summary>
        public void Subscribe(Action<LoadResponse> action)
        {
            _updateEvent += action;
            RaiseEvent();
        }

        public void Unsubscribe(Action<LoadResponse> action)
        {
            _updateEvent -= action;
        }
    }
}
