/*
 * Runs the survival-mode scene. OpenSurvival is the entry point: without survival progress or a
 * chosen difficulty it opens the difficulty popup instead of the scene. Initialize marks the
 * shared story scene state as survival, caches the survival progress and shows the stage held in
 * the scene state. Accepting a stage pushes the edit deck scene with OnBattle as callback, which
 * starts the battle from the cached progress and selected stage. OnReset chooses between VIP,
 * out-of-chances, difficulty and insufficient-currency popups.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.EditDeck;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using Thrift.Protocol;
using UnityEngine;
using ThriftMasterData;

namespace BridaFen.Robocon.App.SceneController
{
    public class SurvivalSceneController : BaseSceneController<SurvivalSceneState>
    {
        [SerializeField]
        private GameObject detailsPanel;

        [SerializeField] private GamerDailyModel _progressModel;
        /// <summary>
        /// Cached in Initialize and read by OnReset, OnStageAccept and OnBattle;
        /// OnEnemyDetailClicked reads fresh progress from _progressModel instead.
        /// </summary>
        private GamerProgressSurvival _survival;

        public static void OpenSurvival()
        {
            var progress = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
            var survival = progress.Survival;
            // A Difficulty of 0 counts as no difficulty chosen; the popup gets false here, while
            // OnReset passes true.
            if (survival == null || survival.Difficulty == 0)
            {
                var diffPopupModel = new PopupRequestModel<bool>("Popups/SelectSurvivalPopup", false);
                SingletonUnit<PopupSystemController>.instance.Push(diffPopupModel);
                return;
            }

            var state = new SurvivalSceneState();
            var model = new SceneRequestModel<SurvivalSceneState>("SurvivalModeScene", state);
            SingletonUnit<SceneSystemController>.instance.Push(model);
        }

        public override void Initialize()
        {
            Singleton<StorySceneState>.instance.SetSurvival();
            var progress = _progressModel.Progress;
            this._survival = progress.Survival;

            var audio = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
            audio.EnqueueCampainBGM((AudioClip)null);
            audio.PushState(AudioStateType.FrontendCampain);

            // The incoming stage may be null, which leaves the panel hidden and the footer shown.
            this.SelectStage(_modelData.Stage);
        }

        /// <summary>
        /// Unlike the story scene's footer helper, true shows the HUD here; it does nothing when
        /// there is no bottom HUD.
        /// </summary>
        void ShowFooter(bool show)
        {
            var footerController =  Singleton<InstanceService>.instance.GetBotHud();
            if (footerController == null)
                return;
            if (show)
                footerController.Show();
            else
                footerController.Hide();
        }

        #region Event Handlers

        public void OnBack()
        {
            SingletonUnit<SceneSystemController>.instance.Pop();
        }

        /// <summary>
        /// Checks run in order: VIP allowance, then remaining reset chances, then affordability of
        /// the current cost pattern. With MaxStageClearReset 0 the VIP message appears whatever
        /// chances remain.
        /// </summary>
        public void OnReset()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            var currencyType = KeyValue.GetIntValue("survival_zone_reset_cost_pattern");
            var cost = gamer.GetCurrentCostPattern(currencyType);

            bool mismatch = gamer.VIP.MaxStageClearReset <= 0;
            bool noChancesLeft = this._survival.ResetChances <= 0;

            if (mismatch || noChancesLeft)
            {
                string message;
                string button;
                Action action;

                if (mismatch)
                {
                    message = "You need a higher VIP Level to unlock this feature.";
                    button = "GO TO STORE";
                    action = () =>
                    {
                        // set request info
                        var model = new PopupRequestModel(
                            "Popups/ASCBankPopup",
                            BlockerType.None);

                        // push popup system
                        SingletonUnit<PopupSystemController>.instance.Push(model);
                    };
                }
                else
                {
                    message = "You are out of chances for today!";
                    button = "OK";
                    // The OK button only closes the message popup.
                    action = SingletonUnit<PopupSystemController>.instance.Pop;
                }

                var messageData = new MessagePopupRequestData(MessageType.Warning);
                messageData.Message = message;
                messageData.AddButton(button, action);

                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
            }
            else if (gamer.IsAffordable(cost))
            {
                // Affordable resets reopen the difficulty popup with true.
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<bool>("Popups/SelectSurvivalPopup", true));
            }
            else
            {
                // Shows which currency the reset cost needs.
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<TBase>("Popups/InsufficientCurrencyPopup", cost.GetCurrency()));
            }
        }

        public void OnStageSelect(SurvivalStageModel survivalStageModel)
        {
            var stage = survivalStageModel.Stage;
            this.SelectStage(stage);
        }

        /// <summary>
        /// Stores the stage in scene state; a non-null stage shows the panel and hides the footer,
        /// null does the reverse. SetModel is called even with null.
        /// </summary>
        private void SelectStage(SurvivalStage stage)
        {
            this._modelData.Stage = stage;
            var panel = (SurvivalStageModel)this.detailsPanel.GetComponent<SurvivalStageModel>();
            panel.SetModel(stage);
            bool show = (stage != null);
            this.detailsPanel.SetActive(show);

            ShowFooter(!show);
        }

        /// <summary>
        /// Builds the enemy list from deck slots. Slots with robot id 0 are skipped but the slot
        /// index is kept as position, so ids [5,0,7] give robots at positions 0 and 2.
        /// </summary>
        public void OnEnemyDetailClicked()
        {
            var progress = this._progressModel.Progress;
            var survival = progress.Survival;
            var enemy = survival.CurrentEnemy;

            var pilotDict = enemy.Pilots;
            var robotDict = enemy.Robots;
            var updatedRobotStatuses = enemy.RobotsStatus;
            var deck = enemy.Deck;
            var pilotIds = deck.PilotIds;
            var robots = deck.RobotFamilyIds;
            var count = robots.Length;
            var list = new List<CompleteRobot>();

            for (var i = 0; i < count; i++)
            {
                var robotId = robots[i];

                if (robotId == 0) continue;
                var basicDataRobot = robotDict[robotId];

                var pilotId = pilotIds[i];
                CompletePilot completePilot = null;

                // A pilot is attached only for a positive id present in the pilot table; health
                // only when a status entry exists.
                if (pilotId > 0 && pilotDict.ContainsKey(pilotId))
                {
                    completePilot = new CompletePilot(pilotDict[pilotId]);
                }

                RobotInfo robotHealth = null;
                if (updatedRobotStatuses.ContainsKey(robotId))
                {
                    robotHealth = updatedRobotStatuses[robotId];
                }

                var completeRobot = new CompleteRobot(basicDataRobot, 1, i, completePilot, robotHealth);
                list.Add(completeRobot);
            }

            // set request info
            var model = new PopupRequestModel<CompleteRobot[]>(
                "Popups/EnemyDetailPopup",
                list.ToArray());

            // push popup system
            SingletonUnit<PopupSystemController>.instance.Push(model);
        }

        public void OnStageBack()
        {
            this.SelectStage(null);
        }

        public void OnStageAccept()
        {
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var region = this._survival.Region;

            DeckLimit deckLimit = null;
            // The deck limit applies only when the region sets one and master data contains that
            // id.
            if (region != null && region.__isset.deckLimitId)
            {
                if (masterData.DeckLimit.ContainsKey(region.DeckLimitId))
                {
                    deckLimit = masterData.DeckLimit[region.DeckLimitId];
                }
            }

            var currentEnemy = this._survival.CurrentEnemy;
            var enemyDeck = currentEnemy.Deck;

            var editDeckSceneModel = new EditDeckSceneModel(Const.DeckType.SURVIVAL, this.OnBattle, enemyDeck, deckLimit);

            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<EditDeckSceneModel>(
                "EditDeckScene", editDeckSceneModel));
        }

        /// <summary>
        /// Uses the progress cached in Initialize and the stage currently in scene state.
        /// </summary>
        public void OnBattle(Deck deck)
        {
            Singleton<BattleService>.instance.StartSurvivalBattle(this._survival, this._modelData.Stage, deck);
        }

        public void OpenStore()
        {
        }

        #endregion
    }
}
