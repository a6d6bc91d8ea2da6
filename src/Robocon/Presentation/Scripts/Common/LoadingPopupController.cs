/*
 * Shows a single loading popup while the scene system handles requests for a fixed set of scenes,
 * and closes it when any request finishes. It preloads the popup prefab and subscribes to scene
 * request start and finish in Awake. Closing needs the popup's controller, so a hide that arrives
 * before the popup is ready is deferred through _killWhenReady and carried out when the response
 * reports Ready.
 */
using UnityEngine;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Common.Singleton;

using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;


namespace BridaFen.Robocon.Presentation.Scripts.Common {
    public class LoadingPopupController : MonoBehaviour {

        /// <summary>
        /// Non-null while a popup has been pushed and not yet closed; ShowLoading does nothing
        /// while it is set.
        /// </summary>
        private PopupResponseModel _currentResponse;
        private bool _killWhenReady;

        private void Awake() {
            ResourceLoaderController.instance.LoadPrefab ("Popups/LoadingPopup");
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnRequestStart (OnRequestStart);
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnRequestFinish (OnRequestFinish);
        }

        private void OnRequestStart(ISceneRequestModel model) {
            // Only these scene names raise the popup; any other request starts no popup.
            if (model.SceneName == "RobotDetailScene"
                || model.SceneName == "GachaScene"
                || model.SceneName == "HomeScene"
                || model.SceneName == "CutIn_GachaFree"
                || model.SceneName == "CutIn_GachaPremium"
                || model.SceneName == "MarketScene"
                || model.SceneName == "StoryModeScene"
                || model.SceneName == "SurvivalModeScene"
                || model.SceneName == "CollectionScene"
                || model.SceneName == "PlayModeScene"
                || model.SceneName == "ArenaModeScene"
                || model.SceneName == "EditDeckScene")
                ShowLoading ();
        }

        private void OnRequestFinish(ISceneRequestModel model) {
            // Runs for every finished request, whatever the scene; with no popup open, it returns
            // at once.
            HideLoading ();
        }

        public void ShowLoading() {
            if (_currentResponse != null)
                return;

            _currentResponse = SingletonUnit<PopupSystemController>.instance.Push (
                new PopupRequestModel ("Popups/LoadingPopup")
            );

            if (_currentResponse == null)
                return;

            lock(_currentResponse) {
                _currentResponse.Subscribe (OnResponseUpdate);
            }
        }

        public void HideLoading() {
            if (_currentResponse == null)
                return;

            if (_currentResponse.Controller == null) {
                // The controller is not there yet, so the close is left to OnResponseUpdate.
                _killWhenReady = true;
                return;
            }

            lock(_currentResponse) {
                _currentResponse.Controller.Close ();
                _currentResponse = null;
            }
        }

        private void OnResponseUpdate(PopupResponseModel model) {
            switch (model.CurrentState) {
            case PopupResponseState.Ready:
                if (_killWhenReady) {
                    _killWhenReady = false;
                    HideLoading ();
                }
                break;
            }
        }
    }
}
