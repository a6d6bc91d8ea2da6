using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.Animation;
using UnityEngine;
using BridaFen.Robocon.App.Audio;
using System.Collections.Generic;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.App.SceneController
{
    /// <summary>
    /// Detail scene for robots.
    /// </summary>
    public class RobotDetailSceneController : BaseSceneController<GamerRobotCarousel> {
        /// <summary>
        /// Robot model.
        /// </summary>
        [SerializeField]
        private GamerRobotModel _robotViewModel;
        /// <summary>
        /// Secondary Robot model.
        /// </summary>
        [SerializeField]
        private GamerRobotModel _secondaryRobotViewModel;
        /// <summary>
        /// Robot Animation setter.
        /// </summary>
        [SerializeField]
        private AnimationParameterSetter _animationController;
        /// <summary>
        /// 3D model.
        /// </summary>
        [SerializeField]
        private GameObject _3DModel;
        /// <summary>
        /// Robot Carousel.
        /// </summary>
        [SerializeField]
        private GamerRobotCarouselModel _carouselModel;

        /// <summary>
        /// List of canvases of the scene that need to be hidden when other scene is shown.
        /// </summary>
        private Canvas[] _canvases;

        /// <summary>
        /// Makes the scene persistent and collects its canvases.
        /// </summary>
        private void Awake () {
            // The scene persists between visits; Initialize and Deinitialize show and hide its
            // canvases and 3D model instead of reloading it.
            this.SetPersistent (true);
            this._canvases = this.gameObject.GetComponentsInChildren<Canvas> ();
        }

        /// <summary>
        /// Initialization of the Robot detail view. Set Robot viewmodel if it not inited.
        /// </summary>
        public override void Initialize() {
            // The animation parameter is set even when initialization stops early because no view
            // model exists.
            this._animationController.SetBoolParameter (true);
            if (!this.CheckForViewModel ()) {
                return;
            }
            if (_carouselModel != null) {
                this._carouselModel.SetModel (this._modelData);
            }
            // The current robot is stored in story state, and the main view model receives it
            // directly.
            if (this._modelData != null) {
                Singleton<StorySceneState>.instance.SetRobotDetail (this._modelData.Current);
                this._robotViewModel.SetModel(this._modelData.Current);
                // The secondary view gets a clone, so changes made through it do not touch the main
                // robot.
                this._secondaryRobotViewModel.SetModel(this._modelData.Current.Clone() as GamerRobot);
            }
            GameObjectUtility.SetActive (this._canvases, true);
            this._3DModel.SetActive (true);
            // Resets the back-button guard so OnBack works again on a later visit.
            this._close = false;
        }

        public override DataExpectations ExpectData{ get { return DataExpectations.Optional; }}
        /// <summary>
        /// Reload method. When collection changed use it to reload robots.
        /// </summary>
        public override void Reload() {
            if (this._modelData == null) return;
            // Both views are refreshed from the current robot, and the secondary view again gets a
            // fresh clone.
            this._robotViewModel.SetModel (this._modelData.Current);
            this._secondaryRobotViewModel.SetModel(this._modelData.Current.Clone() as GamerRobot);
            if (_carouselModel != null) {
                this._carouselModel.ReplaceCurrent (this._modelData.Current);
            }
        }

        /// <summary>
        /// Deinitialization of the scene.
        /// </summary>
        public override void Deinitialize() {
            this._animationController.SetBoolParameter (false);
            this._3DModel.SetActive (false);
            foreach (KickerTextController kicker in this.GetComponentsInChildren<KickerTextController> (true)) kicker.Clear ();
            GameObjectUtility.SetActive (this._canvases, false);
        }

        /// <summary>
        /// Additional check for the Robot viewmodel.
        /// </summary>
        /// <returns><c>true</c>, if robot can be shown, <c>false</c> otherwise.</returns>
        private bool CheckForViewModel() {
            if (this._robotViewModel != null) {
                return true;
            }

            // When no view model is assigned, a component found under this object is searched for
            // and kept for later calls.
            this._robotViewModel = this.FindComponentBottomUp<GamerRobotModel>(true);

            if (this._robotViewModel != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Callback of the back button. Go back to campaign.
        /// </summary>
        public void OnBackClicked() {
            Singleton<StorySceneState>.instance.SetCampaign ();
            // Pops the scene stack directly, while OnBack closes through the base controller.
            SingletonUnit<SceneSystemController>.instance.Pop();
        }

        private bool _close;
        /// <summary>
        /// Another callback of back button. Close robot detail and return to the previous scene.
        /// </summary>
        public void OnBack() {
            // Repeated back taps are ignored, so the model is hidden and Close runs only once.
            if (_close) {
                return;
            }
            _close = true;
            this._3DModel.SetActive (false);
            Singleton<StorySceneState>.instance.SetCampaign ();
            this.Close();
        }
    }
}
