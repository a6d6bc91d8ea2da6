/*
 * Runs the story-mode map scene. Initialize hooks the world populator's map-loaded callback and
 * restores a stage stored in the scene data model, possibly going straight on to deck editing. It
 * hides section tabs and next/prev arrows when a daily mode is in play, builds the map and starts
 * campaign audio. Once the map reports loaded, LoadedMapAndSetStage marks the scene ready and
 * reopens the detail panel for any restored stage. Tapping a stage stores it in _selectedStage and
 * the data model, and squad edit, enemy details, battle and back all read that field.
 */
using System;
using System.Linq;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.EditDeck;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using BridaFen.Robocon.Presentation.StoryMode;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class StoryModeSceneController : BaseSceneController<StoryModeSceneDataModel>
    {
        /// <summary>
        /// Only LoadedMapAndSetStage sets this, so IsReady stays false until the world populator
        /// raises mapSet.
        /// </summary>
        private bool _isReady;
        [SerializeField]
        private GameObject detailsPanel;
        [SerializeField]
        private GameObject mapPanel;
        [SerializeField]
        private int _worldId;
        public override bool IsReady
        {
            get { return this._isReady; }
        }
        [SerializeField]
        private WorldPopulator _worldPopulator;

        [SerializeField] private SectionGroupController _sections;
        [SerializeField] private GameObject _nextPrevPanel;
        [SerializeField] private WorldModel _worldModel;

        /// <summary>
        /// Stage currently shown in the detail panel, or null. OnSquadEdit, _onBattle,
        /// OnEnemyDetailClicked and the panel branch of OnBack dereference it, so they need a stage
        /// selected first.
        /// </summary>
        private CampaignProgress.GamerStage _selectedStage;

        public override void Initialize()
        {
            // Subscribing before InitializeMap is called below means a map load raised during that
            // call still reaches LoadedMapAndSetStage.
            _worldPopulator.mapSet += LoadedMapAndSetStage;

            // ControlFooter's flag is inverted: false shows the bottom HUD and true hides it.
            this.ControlFooter(false);

            Stage sceneStage = null;
            // A fresh model stands in when no data arrived, so the later _modelData null checks in
            // this method always pass.
            if (_modelData == null)
            {
                _modelData = new StoryModeSceneDataModel();
            }
            if (_modelData != null && _modelData.StageModel != null)
            {
                sceneStage = _modelData.StageModel;
                var progress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
                var availableStages = progress.GetAvailableStagesForRegion(sceneStage.RegionId);
                // Search the region's available stages for the gamer's progress entry matching the
                // stored stage; if none matches, or it is Locked, _selectedStage stays null and no
                // panel reopens.
                CampaignProgress.GamerStage _stage = null;
                for (int i = 0; i < availableStages.Length; i++)
                    if (availableStages[i].StageId == sceneStage.Id)
                    {
                        _stage = availableStages[i];
                        break;
                    }
                if (_stage != null && _stage.Status != CampaignProgress.StatusType.Locked)
                {
                    var editDeck = _modelData.EditDeckMode;
                    _selectedStage = _stage;
                    // EditDeckMode true sends the restored stage straight on to deck editing.
                    if (editDeck)
                        this.OnSquadEdit();
                }
            }

            // A daily mode on the data model wins; otherwise it comes from the stored stage's mode
            // progress. Any non-null daily mode hides section tabs and arrows.
            GamerProgressDailyMode dailyMode = null;
            if (_modelData != null && _modelData.DailyMode != null)
            {
                dailyMode = _modelData.DailyMode;
            }
            else if ((sceneStage != null) && (sceneStage.Mode != null))
            {
                dailyMode = sceneStage.Mode.Progress;
            }

            bool showDaily = dailyMode != null;
            _sections.gameObject.SetActive(!showDaily);
            _nextPrevPanel.SetActive(!showDaily);
            // A stored region model takes priority; otherwise the map is built from the stage and
            // daily mode, either of which may be null.
            if (_modelData != null && _modelData.RegionModel != null)
            {
                _worldPopulator.InitializeMap(_modelData.RegionModel);
            }
            else
            {
                _worldPopulator.InitializeMap(sceneStage, dailyMode);
            }

            var audio = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
            audio.EnqueueCampainBGM((AudioClip)null);
            audio.PushState(AudioStateType.FrontendCampain);

        }

        public void OnNextArrow()
        {
            _worldPopulator.Next();
        }

        public void OnPrevArrow()
        {
            _worldPopulator.Previous();
        }

        public override DataExpectations ExpectData
        {
            get { return DataExpectations.Mandatory; }
        }

        /// <summary>
        /// The footer is hidden whether the panel opens or closes; OnBack shows it again
        /// afterwards.
        /// </summary>
        void ActivateDetailPanel(bool activate)
        {
            this.ControlFooter(true);
            detailsPanel.SetActive(activate);
        }

        /// <summary>
        /// Does nothing when there is no bottom HUD.
        /// </summary>
        void ControlFooter(bool activate)
        {
            MainFooterImpl mainFooter = Singleton<InstanceService>.instance.GetBotHud();
            if (mainFooter == null)
                return;
            if (activate)
                mainFooter.Hide();
            else
                mainFooter.Show();
        }

        #region Event Handlers

        public void OnBack()
        {
            // With the panel open, and unless the post-battle action is RobotDetail, back closes
            // the panel, reselects the section for the stage's region and clears the selection.
            // Otherwise, with two or fewer scenes on the stack, HomeScene is pushed with
            // PushAndStay instead of popping.
            if (this.detailsPanel.activeSelf == true && Singleton<StorySceneState>.instance.PostBattleAction != StorySceneState.PostBattle.RobotDetail)
            {
                this.ActivateDetailPanel(false);

                var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                var region = masterData.Region[this._selectedStage.Stage.RegionId];
                var index = Const.RegionToIndex(region);

                this._sections.Select(index);
                this._selectedStage = null;

                // Clearing the stored stage keeps a later Initialize from reopening it.
                UpdateDataModel(null, false);

                this.ControlFooter(false);
            }
            else if (SingletonUnit<SceneSystemController>.instance.SceneCount <= 2)
            {
                SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel("HomeScene", SceneRequestType.PushAndStay));
            }
            else
            {
                SingletonUnit<SceneSystemController>.instance.Pop();
            }
        }

        /// <summary>
        /// The world model is updated only if worldId exists in master data, but the scene becomes
        /// ready either way; a stage restored by Initialize is then shown.
        /// </summary>
        public void LoadedMapAndSetStage(int worldId)
        {
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            World currentWorld;

            if (masterData.World.TryGetValue(worldId, out currentWorld))
            {
                _worldModel.SetModel(currentWorld);
            }
            _isReady = true;

            if (_selectedStage == null)
                return;

            this.OnIconTap(_selectedStage);
        }

        public void OnIconTap(CampaignProgress.GamerStage stage)
        {
            // The data model is updated before the panel opens, so a scene restore comes back to
            // this stage.
            this.UpdateDataModel(stage.Stage, false);

            this.ActivateDetailPanel(true);

            detailsPanel.GetComponent<StageDetailModel>().Stage = stage;
            detailsPanel.GetComponentInChildren<StageModel>().SetModel(stage.Stage);

            this._sections.UnselectAll();

            this._selectedStage = stage;


        }

        /// <summary>
        /// Records edit mode, then checks the clear limit: with ClearLimit 3 and 3 clears today,
        /// NoChancesLeftPopup opens and no deck editing happens; ClearLimit 0 skips the check.
        /// </summary>
        public void OnSquadEdit()
        {
            this.UpdateDataModel(this._selectedStage.Stage, true);

            var gamerProgress = SuperNovaModelManager.Instance.Get<Gamer>();
            var stage = this._selectedStage.Stage;

            if (stage.ClearLimit > 0 && gamerProgress.GetCurrentStageClears(stage.Id) >= stage.ClearLimit)
            {
                // set request info
                var model = new PopupRequestModel<ThriftMasterData.Stage>(
                    "Popups/NoChancesLeftPopup",
                    this._selectedStage.Stage);

                // push popup system
                SingletonUnit<PopupSystemController>.instance.Push(model);

                return;
            }

            var dailyMode = stage.Mode;
            DeckLimit deckLimit = null;
            GamerProgressDailyMode state;
            // For daily-mode stages, AttemptRun returning false aborts, and the deck limit is
            // looked up only when the mode sets one.
            if (dailyMode != null)
            {
                state = gamerProgress.GetDailyModeState(dailyMode.Id);
                if (!state.AttemptRun(this._selectedStage.Stage))
                    return;
                if (dailyMode.__isset.deckLimitId)
                {
                    deckLimit = SuperNovaModelManager.Instance.Get<MasterData>().DeckLimit[dailyMode.DeckLimitId];
                }
            }

            // The edit flag is reset before leaving. The deck type comes from the region of
            // StageModel, which UpdateDataModel set at the top of this method.
            this._modelData.EditDeckMode = false;
            var region = this._modelData.StageModel.Region;
            int deckType = region.DeckId;

            // _onBattle is handed over as the callback the deck editor uses to start the battle.
            EditDeckSceneModel editDeckSceneModel = new EditDeckSceneModel(deckType, this._onBattle, stage, deckLimit, stage);
            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<EditDeckSceneModel>("EditDeckScene", editDeckSceneModel));
        }

        /// <summary>
        /// Checks campaign energy first: with 4 energy and a cost of 5, the insufficient energy
        /// popup opens and no battle starts.
        /// </summary>
        private void _onBattle(Deck deck)
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (gamer.Stats.CalculatedCampaignEnergy < this._selectedStage.Stage.EnergyCost)
            {
                var model = new PopupRequestModel(
                    "Popups/InsufficientEnergyPopup", BlockerType.None);

                SingletonUnit<PopupSystemController>.instance.Push(model);
                return;
            }
            Singleton<BattleService>.instance.StartCampaignBattle(this._selectedStage.StageId, deck);
        }

        public void OnEnemyDetailClicked()
        {
            var _stage = this._selectedStage.Stage;
            var enemyRobots = _stage.EnemyRobots;

            // set request info
            var model = new PopupRequestModel<CompleteRobot[]>(
                "Popups/EnemyDetailPopup",
                enemyRobots);

            // push popup system
            SingletonUnit<PopupSystemController>.instance.Push(model);
        }

        /// <summary>
        /// Does nothing without a data model; the stage and edit flag kept here are what Initialize
        /// reads to restore the scene.
        /// </summary>
        private void UpdateDataModel(Stage stage, bool edit)
        {
            if (this._modelData == null)
                return;

            this._modelData.StageModel = stage;
            this._modelData.EditDeckMode = edit;
        }

        #endregion

    }
}
