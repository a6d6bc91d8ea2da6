/*
 * Tracks the progress of one scene request and raises its event, through the EventModel base, on
 * every Update. An update may also carry a controller or an error. isFinish becomes true once an
 * error is set or the state reaches Ready. Clear calls the base ClearEvent and drops the
 * controller, leaving state and error as they were.
 */
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes.Messages
{
    public class SceneResponseModel : EventModel<SceneResponseModel>
    {
        private SceneResponseState _currentState = SceneResponseState.None;
        private string _error = null;
        private ISceneController _controller = null;

        public SceneResponseModel(SceneResponseState state)
        {
            _currentState = state;
        }
        /// <summary>
        /// Unlike Update, the constructors raise no event.
        /// </summary>
        public SceneResponseModel(SceneResponseState state, string error)
        {
            _currentState = state;
            _error = error;
        }

        public void Update(SceneResponseState state)
        {
            _currentState = state;
            RaiseEvent(this);
        }
        /// <summary>
        /// The controller is set before the event is raised, so handlers can read it from the
        /// response.
        /// </summary>
        public void Update(SceneResponseState state, ISceneController controller)
        {
            _currentState = state;
            _controller = controller;
            RaiseEvent(this);
        }
        public void Update(SceneResponseState state, string error)
        {
            _currentState = state;
            _error = error;
            RaiseEvent(this);
        }

        public void Clear()
        {
            ClearEvent();
            _controller = null;
        }

        public SceneResponseState CurrentState { get { return _currentState; } }
        public string Error { get { return _error; } }
        public ISceneController Controller { get { return _controller; } }
        public bool isFinish
        {
            get
            {
                // An empty error string counts as no error; any non-empty error finishes the
                // response whatever the state.
                if (!string.IsNullOrEmpty(_error))
                {
                    return true;
                }

                return _currentState == SceneResponseState.Ready;
            }
        }
    }
}
