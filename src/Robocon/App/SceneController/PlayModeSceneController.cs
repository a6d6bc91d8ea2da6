using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;
using BridaFen.Robocon.Presentation.StoryMode;
using BridaFen.MVP.Common;
using UnityEngine;
using System;
using System.Collections.Generic;
using ThriftMasterData;
using BridaFen.Robocon.App.Audio;
using BridaFen.MVP.Popups;

namespace BridaFen.Robocon.App.SceneController
{
    /// <summary>
    /// Controller for the main play mode scene, controls things like daily mode and campaign navigation.
    /// </summary>
    public class PlayModeSceneController : SceneWithHudController {
        /// <summary>
        /// Campaign model reference.
        /// </summary>
        [SerializeField]
        private CampaignModel _campaign;
        /// <summary>
        /// Arena button model reference.
        /// </summary>
        [SerializeField]
        private ArenaModel _arena;
        /// <summary>
        /// Old survival button model.
        /// </summary>
        [SerializeField]
        private SurvivalRegionModel _survival;
        /// <summary>
        /// Instantiator for the daily mode button prefabs.
        /// </summary>
        [SerializeField]
        private PrefabInstantiator _instantiator;
        /// <summary>
        /// List of daily mode buttons.
        /// </summary>
        private DailyModeModel[] _dailyModes;

        /// <summary>
        /// Overlapping canvases that need toggling.
        /// </summary>
        private Canvas[] _canvases;

        protected override void Awake () {
            // Persistence is set before base.Awake runs; canvases are then collected so they can
            // be toggled instead of rebuilding the scene.
            SetPersistent (true);
            base.Awake ();
            this._canvases = this.gameObject.GetComponentsInChildren<Canvas> ();
        }

        public override void Initialize () {
            // The scene stays loaded while it is covered, so its canvases are switched on here and
            // off in Deinitialize.
            GameObjectUtility.SetActive (this._canvases, true);
            this.audioManager.PushState (AudioStateType.Frontend);
        }

        public override void Deinitialize () {
            GameObjectUtility.SetActive (this._canvases, false);
        }

        /// <summary>
        /// Initialization that sets up the game mode buttons.
        /// </summary>
        private void Start() {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            if (this._campaign != null) {
                this._campaign.SetModel(false);
            }

            if (this._instantiator == null) {
                this._instantiator = this.FindComponentBottom<PrefabInstantiator>(true);
            }

            if (masterData.DailyMode != null && this._instantiator != null) {
                // The array is sized for all daily modes, but only active ones fill it, so the
                // trailing slots stay null.
                this._dailyModes = new DailyModeModel[masterData.DailyMode.Count];
                List<ThriftMasterData.DailyMode> inactive = new List<ThriftMasterData.DailyMode>();

                int i = 0;
                foreach (KeyValuePair<int, ThriftMasterData.DailyMode> pair in masterData.DailyMode) {
                    // Inactive modes get no button; they are only collected in a list.
                    if (pair.Value.IsActive) {
                        GameObject dMode = this._instantiator.InstantiateResource();
                        // This assumes every instantiated prefab holds a DailyModeModel; if not,
                        // SetData throws.
                        DailyModeModel model = dMode.FindComponentBottom<DailyModeModel>(true);
                        this._dailyModes[i++] = model;
                        GamerProgressDailyMode gamerModel = gamer.GetDailyModeState(pair.Value.Id);
                        model.SetData(gamerModel);

                    } else {
                        inactive.Add(pair.Value);
                        continue;
                    }
                }
            }

            // Any exception while setting up the survival button is swallowed, so the rest of the
            // scene setup is unaffected.
            try {
                this._survival.SetModel(masterData.GetFirstSurvivalRegion());
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Callback to navigate to Story Mode
        /// </summary>
        public void OnStoryModeTap() {
            // The story state is set to campaign before the push, so the story scene opens in
            // campaign mode.
            Singleton<StorySceneState>.instance.SetCampaign();
            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<StoryModeSceneDataModel>("StoryModeScene", new StoryModeSceneDataModel()));
        }

        /// <summary>
        /// Callback to navigated to Arena Mode.
        /// </summary>
        public void OnArenaModeTap() {
            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel("ArenaModeScene"));
        }

        /// <summary>
        /// Callback for daily mode button to navigate to Daily Challenge Mode of the type.
        /// </summary>
        /// <param name="mode"></param>
        public void OnDailyModeTap(DailyModeModel mode) {
            // The daily mode is recorded in shared story state and also passed in the scene data.
            Singleton<StorySceneState>.instance.SetDailyMode(mode.Mode);
            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<StoryModeSceneDataModel>("StoryModeScene", new StoryModeSceneDataModel(mode.Mode)));
        }

        public void OnSurvivalModeTap() {
            SurvivalSceneController.OpenSurvival();
        }
    }
}
