/*
 * Tracks a popup request's progress and notifies its subscribers through EventModel's RaiseEvent
 * on every Update. The constructors set the state without raising. Each Update overload sets the
 * state, optionally stores a controller or error text, and then raises. Values not passed to an
 * Update keep their earlier ones.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;

namespace BridaFen.MVP.Popups.Messages
{
    public class PopupResponseModel : EventModel<PopupResponseModel>
    {
        private PopupResponseState _currentState = PopupResponseState.None;
        private string _error = null;
        /// <summary>
        /// Stays null until an Update that passes a controller.
        /// </summary>
        private IPopupController _controller = null;

        public PopupResponseModel(PopupResponseState state)
        {
            _currentState = state;
        }
        public PopupResponseModel(PopupResponseState state, string error)
        {
            _currentState = state;
            _error = error;
        }

        /// <summary>
        /// Leaves the error and controller as they are, so an earlier error keeps isFinish true
        /// even after this update.
        /// </summary>
        public void Update(PopupResponseState state)
        {
            _currentState = state;
            RaiseEvent(this);
        }
        public void Update(PopupResponseState state, IPopupController controller)
        {
            _currentState = state;
            _controller = controller;
            RaiseEvent(this);
        }
        /// <summary>
        /// A non-empty error here marks the response finished at once, whatever state is passed.
        /// </summary>
        public void Update(PopupResponseState state, string error)
        {
            _currentState = state;
            _error = error;
            RaiseEvent(this);
        }

        public PopupResponseState CurrentState { get { return _currentState; } }
        public string Error { get { return _error; } }
        public IPopupController Controller { get { return _controller; } }
        /// <summary>
        /// Any error text marks the response finished, whatever the state; otherwise only Ready
        /// does.
        /// </summary>
        public bool isFinish
        {
            get
            {
                if (!string.IsNullOrEmpty(_error))
                {
                    return true;
                }

                return _currentState == PopupResponseState.Ready;
            }
        }
    }
}
