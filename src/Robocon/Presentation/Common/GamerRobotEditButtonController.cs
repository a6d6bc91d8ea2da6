/*
 * Opens the robot detail scene as a carousel over the robots in the bound list model, starting at
 * the bound robot. The scene response is kept while the push is pending, which blocks further
 * clicks. When the response reports Ready or an error state, the matching UnityEvent fires and the
 * block is lifted.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotEditButtonController : MonoEventController<GamerRobotModel, GamerRobotListModel>
    {
        [SerializeField]
        private UnityEvent _onLoadFinished;
        [SerializeField]
        private UnityEvent _onErrorLoading;

        /// <summary>
        /// Non-null while a scene push is waiting for a final state; cleared in OnResponseUpdate.
        /// </summary>
        private SceneResponseModel _response;

        public void OnEditClicked() {
            // Ignores clicks while an earlier push has not finished.
            if (_response != null) {
                return;
            }

            // Matches on body id; if the robot is missing from the list, FindIndex returns -1 and
            // that value goes to the carousel unchanged.
            int startIndex = _model2.Robots.FindIndex(r => r.RobotBodyId == _model.Robot.RobotBodyId);
            var robotCarousel = new GamerRobotCarousel(_model2.Robots, startIndex);

            _response = SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<GamerRobotCarousel>("RobotDetailScene", robotCarousel));
            
            _response.Subscribe(OnResponseUpdate);
        }

        private void OnResponseUpdate(SceneResponseModel response) {
            // Any state not listed here is ignored and _response stays set, so clicks stay blocked
            // until Ready or an error state arrives.
            switch (response.CurrentState) {
                case SceneResponseState.Error:
                case SceneResponseState.NullRequest:
                case SceneResponseState.UnknownScene:
                    UnityEngine.Debug.LogErrorFormat("Error Pushing Scene: {0}", response.Error);
                    OnError();
                    // Clearing the response allows the next click to push the scene again.
                    _response = null;
                    break;
                case SceneResponseState.Ready:
                    OnLoadFinish();
                    _response = null;
                    break;
            }
        }

        private void OnError() {
            if (_onErrorLoading == null) {
                return;
            }
            _onErrorLoading.Invoke();
        }

        private void OnLoadFinish() {
            if (_onLoadFinished == null) {
                return;
            }
            _onLoadFinished.Invoke();
        }
    }
}
