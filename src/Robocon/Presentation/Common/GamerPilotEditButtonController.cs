/*
 * Opens the detail scene for the pilot held in the GamerPilotModel. It passes a carousel built
 * from the whole GamerPilotListModel, positioned on that pilot. OnEditClicked pushes the scene
 * request and subscribes to its response. OnResponseUpdate turns a failure state or Ready into the
 * matching UnityEvent, then clears the pending response so the next click can push again.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain.Model;

using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerPilotEditButtonController : MonoEventController<GamerPilotModel, GamerPilotListModel> {
        //==============================================================
        // Inspector Fields
        //==============================================================
        [SerializeField]
        private UnityEvent _onLoadFinished;
        /// <summary>
        /// Invoked when the pushed scene reports an error state. It can be left unassigned.
        /// </summary>
        [SerializeField]
        private UnityEvent _onErrorLoading;

        //==============================================================
        // Fields
        //==============================================================
        private SceneResponseModel _response;

        //==============================================================
        // Callbacks
        //==============================================================
        public void OnEditClicked() {
            // A pending response blocks further clicks, so repeated taps push the scene only once.
            // _response is cleared only on Ready or one of the failure states.
            if( _response != null ) {
                return;
            }

            // The carousel index is the pilot's position in the list, so the third pilot gives 2.
            // A pilot missing from the list gives -1.
            int index = _model2.Pilots.IndexOf(_model.GamerPilot);
            GamerPilotCarousel model = new GamerPilotCarousel(_model2.Pilots, index);
            _response = SceneSystemController.instance.Push(new SceneRequestModel<GamerPilotCarousel>("PilotDetailScene", model));
            _response.Subscribe(OnResponseUpdate);
        }

        //==============================================================
        // Members
        //==============================================================
        private void OnResponseUpdate( SceneResponseModel response ) {
            // States not listed here leave _response set, and the click guard stays on until one
            // of the listed states arrives.
            switch( response.CurrentState ) {
                case SceneResponseState.NullRequest:
                case SceneResponseState.UnknownScene:
                case SceneResponseState.Error:
                    // All three failure states share this branch: the error is logged, the error
                    // event fires and the guard is released.
                    Debug.LogErrorFormat( "Error Pushing Scene: {0}", response.Error );
                    OnError();
                    _response = null;
                    break;
                case SceneResponseState.Ready:
                    OnLoadFinish();
                    _response = null;
                    break;
            }
        }

        private void OnError() {
            // An unassigned UnityEvent is skipped instead of invoked.
            if( _onErrorLoading == null ) {
                return;
            }

            _onErrorLoading.Invoke();
        }

        private void OnLoadFinish() {
            if( _onLoadFinished == null ) {
                return;
            }

            _onLoadFinished.Invoke();
        }
    }
}
