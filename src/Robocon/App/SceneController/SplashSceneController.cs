using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Robocon.App.Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Supernova.Client;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.App.Audio;
using System;

namespace BridaFen.Robocon.App.SceneController
{
    /// <summary>
    /// Controller for the Splash scene.
    /// </summary>
    public class SplashSceneController : MonoBehaviour {
        /// <summary>
        /// Reference to the image that should serve as the logo.
        /// </summary>
        public Image logo;
        /// <summary>
        /// Time of the animation.
        /// </summary>
        private const float AnimationTime = 1f;
        /// <summary>
        /// Reference to the <c>StartupService</c>.
        /// </summary>
        private StartupService _startupService;
        /// <summary>
        /// LoginService instance.
        /// </summary>
        private LoginService loginService;

        /// <summary>
        /// The getter is public, but the setter is private to this class.
        /// </summary>
        public static object Timestamp {
            get; private set;
        }



        /// <summary>
        /// Instantiate singletons, services, remove splash logo from Unity.
        /// </summary>
        private void Awake() {
            // The resource loader, scene system and popup system are created here, so this object
            // must exist before anything uses them.
            Singleton<ResourceLoaderController>.Instantiate ();
            SingletonUnit<SceneSystemController>.Instantiate ();
            SingletonUnit<PopupSystemController>.Instantiate ();

            this._startupService = Singleton<StartupService>.instance;

            if (this.logo != null) {
                // The logo is made opaque at once so that Fade can run from full alpha down to
                // zero.
                this.logo.color = Color.white;
            }
        }

        /// <summary>
        /// Subscribe for the connection error and check for the login.
        /// </summary>
        private void Start() {
            // The handler is subscribed before WhenReady, so connection errors raised during
            // startup still reach it.
            this._startupService.ConnectionErrorReceived += this.OnConnectionError;
            this._startupService.WhenReady (StartupState.LCD, this.GotoLogin);
        }

        /// <summary>
        /// Alpha fade coroutine to remove the splash logo and destroy the splash object.
        /// </summary>
        private IEnumerator Fade() {
            if (this.logo != null) {
                this.logo.CrossFadeAlpha (0f, AnimationTime, false);
            }
            // The wait matches the fade time, so the object is destroyed after about 1 second,
            // once the fade has finished.
            yield return new WaitForSeconds (AnimationTime);
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Requests the login scene and follows its progress.
        /// </summary>
        private void GotoLogin() {
            var response = SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel("LoginScene"));
            // Scene responses arrive as updates: failures show a popup, and Ready starts the fade.
            response.Subscribe(this.OnSceneUpdate);
        }

        /// <summary>
        /// On response handling to scene request.
        /// </summary>
        /// <param name="model">Model of response.</param>
        private void OnSceneUpdate(SceneResponseModel model) {
            switch (model.CurrentState) {
            // Null requests, unknown scenes and errors all show the response's error text in an
            // error popup.
            case SceneResponseState.NullRequest:
            case SceneResponseState.UnknownScene:
            case SceneResponseState.Error: {
                    var requestData = new MessagePopupRequestData (MessageType.Error);
                    requestData.Message = model.Error;
                    SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", requestData));
                    break;
                }
            case SceneResponseState.Ready: {
                    this.StartCoroutine (this.Fade ());
                    break;
                }
            }
        }

        private void OnConnectionError(Action retry) {
            var requestData = new MessagePopupRequestData (MessageType.Error);
            requestData.Title = "Cannot Connect";
            requestData.Message = "Would you like to try again?";
            requestData.AddButton ("Retry", retry);

            // The close button is hidden and a blocker is used, so Retry is the only way forward.
            requestData.HideCloseButton = true;
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", requestData, BlockerType.Blocker));
        }
    }
}
