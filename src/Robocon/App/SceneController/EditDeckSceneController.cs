/*
 * Edits a deck in a working copy (_internalDeck) that the _deck model displays, and switches
 * between a formation canvas and a per-slot loadout canvas through the _canvasEnabled flags.
 * Initialize reads the request (deck id and type, limit, stage, enemy weights) and clones the
 * gamer's deck unless a copy for the same deck and stage is still held. Leaving for a scene other
 * than story, survival, arena or edit drops that copy. OnConfigure loads a slot into the loadout
 * models, the Set*Loadout methods change them, OnAcceptConfigure writes them back into the copy,
 * and OnBattle validates the shown deck and passes it to the request's battle action.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.EditDeck;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using UnityEngine.UI;
using Const = BridaFen.Robocon.Domain.Model.Const;

namespace BridaFen.Robocon.App.SceneController
{
    public class EditDeckSceneController : SceneWithHudController<EditDeckSceneModel>
    {
        /// <summary>
        /// Index of the slot open in the loadout canvas; it stays -1 until OnConfigure first runs.
        /// </summary>
        public int Slot
        {
            get;
            private set;
        }

        /// <summary>
        /// Index names for both _canvases and _canvasEnabled, so each array needs at least two
        /// entries in this order.
        /// </summary>
        enum CANVAS{
            Formation = 0,
            Loadout = 1 
        };
 
        [SerializeField] Canvas[] _canvases;
        /// <summary>
        /// The canvas loops index _canvases by this array's length, so _canvases must be at least
        /// as long as this array. The flags are changed at runtime and kept across visits.
        /// </summary>
        [SerializeField] bool[] _canvasEnabled;

        [SerializeField] DeckModel            _deck;
        [SerializeField] GamerRobotModel      _loadoutRobot;
        [SerializeField] CompletePilotModel   _loadoutPilot;
        [SerializeField] FilteredStatsModel   _loadoutStats;
        [SerializeField] GamerRobotListController _robotList;
        [SerializeField] GamerPilotListController _pilotList;

        [SerializeField] CanvasGroup _normalBattleButtons;
        [SerializeField] CanvasGroup _arenaBattleButtons;

        [SerializeField] DeckLimitModel _deckLimitModel;
        [SerializeField] StageModel _stageModel;

        /// <summary>
        /// Working deck edited by this scene. It starts as a clone from Initialize, can be replaced
        /// by an auto deck or an empty deck, and is set to null by SceneTransitionHandler.
        /// </summary>
        Deck _internalDeck;
        /// <summary>
        /// Weights passed to both the deck model and the auto-deck calculation; an empty Deck is
        /// used when the request gives none.
        /// </summary>
        IAffinityWeights _enemyAffinityWeight;

        protected override void Awake()
        {
            SetPersistent(true);
            base.Awake();
            _deck.OnConfigureUnit += OnConfigure;
            // Calls GamerHasChanged whenever the Gamer model changes, so the loadout panels
            // refresh against the new data.
            StartCoroutine(SuperNovaModelManager.Instance.OnChange<Gamer>(1.0f, GamerHasChanged));
            //Reset the Deck when leaving story/survival mode
            SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnSceneChanged(SceneTransitionHandler);
            /* We use -1 here because having 0 as a value would cause errors with UI, and user would need to
             * touch something to avoid those.
             */
            Slot = -1;
        }

        /// <summary>
        /// Keeps the working deck while moving among the modes that open this editor and the editor
        /// itself. Any other target clears it. For example, EditDeckScene to StoryModeScene keeps
        /// the copy, but EditDeckScene to HomeScene drops it, so the next Initialize clones the
        /// gamer's deck again.
        /// </summary>
        private void SceneTransitionHandler(string oldScene, string newScene)
        {
            if (newScene != "StoryModeScene" &&
                newScene != "SurvivalModeScene" &&
                newScene != "ArenaModeScene" &&
                newScene != "EditDeckScene")
            {
                _internalDeck = null;
            }
        }

        private void Destroy()
        {
            SingletonUnit<SceneSystemController>.instance.Events.UnsubscribeOnReload(SceneTransitionHandler);
        }

        private void GamerHasChanged(Gamer gamer)
        {
            // Each loadout model gets its own current value again, so SetModel runs once more on
            // the same robot, pilot and stats after the gamer data changes.
            _loadoutRobot.SetModel(_loadoutRobot.Robot);
            _loadoutPilot.SetModel(_loadoutPilot.Pilot);
            _loadoutStats.SetModel(_loadoutStats.Stats);
        }

        public override void Initialize()
        {
            var audioMana =  (InstanceService.instance.AudioManager).GetComponent<AudioManager>();
            audioMana.EnqueueCampainBGM((AudioClip)null);
            audioMana.PushState(AudioStateType.FrontendCampain, false);
            base.Initialize();

            // Only survival decks carry per-robot status, taken from daily progress; every other
            // deck type gives the robot list null.
            Dictionary<int, RobotInfo> robotsStatus = null;
            if (_modelData.DeckType == Const.DeckType.SURVIVAL)
            {
                var gamerProgressDaily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
                var survival = gamerProgressDaily.Survival;
                robotsStatus = survival.RobotsStatus;
            }
            _robotList.RobotsStatus = robotsStatus;

            _deckLimitModel.SetModel(_modelData.DeckLimit);

            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            // The stage model still holds the previous visit's stage here, because it is updated
            // below. For example, returning with the same deck id and stage keeps unsaved edits,
            // while a new stage or deck id starts from a fresh clone.
            if (_internalDeck == null || _internalDeck.Id != _modelData.DeckID || _stageModel.Stage != _modelData.Stage)
            {
                _internalDeck = (Deck)gamer.GetDeck(_modelData.DeckID).Clone();
            }
            _deck.SetModel(_internalDeck);
            _stageModel.SetModel(_modelData.Stage);

            if (_modelData.EnemyAffinityWeights == null)
            {
                _enemyAffinityWeight = new Deck();
            }
            else
            {
                _enemyAffinityWeight = _modelData.EnemyAffinityWeights;
            }

            _deck.EnemyAffinityWeight = _enemyAffinityWeight;

            SetMultiButton(_modelData.MultiButton);
            // Applies the stored flags, so returning to the scene shows whichever canvas was
            // active last.
            for (int i = 0; i < _canvasEnabled.Length; i++)
            {
                _canvases[i].enabled = _canvasEnabled[i];
            }
        }

        /// <summary>
        /// Shows exactly one of the two button groups. True hides the normal group (alpha 0, no
        /// raycasts, not interactable) and shows the arena group; false does the reverse.
        /// </summary>
        void SetMultiButton(bool enableMultiButton)
        {
            _normalBattleButtons.alpha = enableMultiButton ? 0 : 1;
            _normalBattleButtons.blocksRaycasts = !enableMultiButton;
            _normalBattleButtons.interactable = !enableMultiButton;
            _arenaBattleButtons.alpha = enableMultiButton ? 1 : 0;
            _arenaBattleButtons.blocksRaycasts = enableMultiButton;
            _arenaBattleButtons.interactable = enableMultiButton;
        }

        public override void Deinitialize()
        {
            GameObjectUtility.SetActive(_canvases, false);
        }

        /// <summary>
        /// Builds an automatic deck against the same enemy weights, the current deck's robot status
        /// and the deck limit. It is used only if at least one robot in it is usable; otherwise an
        /// error popup shows the limit description.
        /// </summary>
        public void SetAutoDeck()
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            gamer.CalculateAutoDeck(_enemyAffinityWeight, _modelData.CurrentDeck.RobotsStatus, _deckLimitModel.DeckLimit);
            Deck autoDeck = gamer.TotalStrengthAutoDeck;

            if (autoDeck.HasUsableRobot)
            {
                // The request's deck id is kept so that the next Initialize's id check does not
                // throw the auto deck away.
                autoDeck.Id = _modelData.DeckID;
                _internalDeck = autoDeck;
                _deck.SetModel(_internalDeck);
            }
            else
            {
                var msgData = new MessagePopupRequestData(MessageType.Error);
                var limit = _modelData.DeckLimit;
                var desc = limit.Desc;
                if (_modelData.DeckType == Const.DeckType.SURVIVAL)
                {
                    var gamerProgressDaily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
                    var survival = gamerProgressDaily.Survival;
                    // In survival, a lost run replaces the limit description with a message saying
                    // all robots are dead.
                    if (survival.Lost)
                    {
                        desc = "All robots dead.";
                    }
                }

                msgData.Message = string.Format("No eligible robots: {0}", desc);
                msgData.AddEmptyButton("OK");
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", msgData));
            }
        }

        /// <summary>
        /// Resets to an empty deck and also clears the loadout robot, pilot and stats.
        /// </summary>
        public void ClearFormation()
        {
            _internalDeck = new Deck();
            SetConfigureRobotLoadout(null);
            _deck.SetModel(_internalDeck);
        }

        /// <summary>
        /// Two checks run in order, and each shows a warning popup and returns: first that at least
        /// one robot is usable, then that no robot lacks a pilot. Only a deck that passes both
        /// reaches the battle action, together with the given energy.
        /// </summary>
        public void OnBattle(int energy)
        {
            var errorMsgData = new MessagePopupRequestData(MessageType.Warning);

            Deck deck = _deck.Deck;

            if (deck == null || !deck.HasUsableRobot)
            {
                errorMsgData.Message = "At least 1 (one) Robot must be assigned to your deck.";
                errorMsgData.AddEmptyButton("OK");
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", errorMsgData));
                return;
            }

            if (_deck.Deck == null || _deck.Deck.IsRobotMissingPilot)
            {
                errorMsgData.Message =
                    "1 (one) of your robots has no Pilot. You cannot enter the battle arena until all the deck robots have a Pilot.";
                errorMsgData.AddEmptyButton("OK");
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", errorMsgData));
                return;
            }
		

            _modelData.BattleAction(_deck.Deck, energy);
        }

        public void ClearConfigureRobotLoadout()
        {
            SetConfigureRobotLoadout(null);
        }

        /// <summary>
        /// A null robot also clears the pilot and leaves stats null. Otherwise stats are computed
        /// from the new robot and the pilot already in the loadout.
        /// </summary>
        public void SetConfigureRobotLoadout(GamerRobot gamerRobot)
        {
            RobotPlusPilotStats stats = null;
            if (gamerRobot == null)
            {
                _loadoutPilot.SetModel(null);
            }
            else
            {
                stats = PilotStatHelper.GetRobotPlusPilotStats(gamerRobot, _loadoutPilot.Pilot);
            }

            _loadoutRobot.SetModel(gamerRobot);
            _loadoutStats.SetModel(stats);
        }

        public void ClearConfigurePilotLoadout()
        {
            SetConfigurePilotLoadout(null);
        }

        /// <summary>
        /// Ignored while no robot is selected, because stats need a robot. A pilot is wrapped in
        /// CompletePilot before stats are computed.
        /// </summary>
        public void SetConfigurePilotLoadout(GamerPilot gamerPilot)
        {
            if (_loadoutRobot.Robot == null)
            {
                return;
            }

            if (gamerPilot == null)
            {
                _loadoutPilot.SetModel(null);
                _loadoutStats.SetModel(null);
            }
            else
            {
                CompletePilot pilot = new CompletePilot(gamerPilot);
                var stats = PilotStatHelper.GetRobotPlusPilotStats(_loadoutRobot.Robot, pilot);

                _loadoutPilot.SetModel(pilot);
                _loadoutStats.SetModel(stats);
            }
        }

        /// <summary>
        /// Runs when the deck model raises OnConfigureUnit. Each of robot, pilot and stats is taken
        /// from the deck for this slot, or set to null when the slot has no entry, and the view
        /// then switches to the loadout canvas.
        /// </summary>
        public void OnConfigure(int slot)
        {
            Slot = slot;

            if (_deck.Robots.ContainsKey(slot))
            {
                _loadoutRobot.SetModel(_deck.Robots[slot]);
            }
            else
            {
                _loadoutRobot.SetModel(null);
            }

            if (_deck.Pilots.ContainsKey(slot))
            {
                var gamerPilot = _deck.Pilots[slot];
                CompletePilot completePilot = null;

                if (gamerPilot != null)
                {
                    completePilot = new CompletePilot(gamerPilot);
                }

                _loadoutPilot.SetModel(completePilot);
            }
            else
            {
                _loadoutPilot.SetModel(null);
            }

            if (_deck.Stats.ContainsKey(slot))
            {
                _loadoutStats.SetModel(_deck.Stats[slot]);
            }
            else
            {
                _loadoutStats.SetModel(null);
            }

            _canvasEnabled[(int)CANVAS.Formation] = false;
            _canvasEnabled[(int)CANVAS.Loadout] = true;

            for (int i = 0; i < _canvasEnabled.Length; i++)
            {
                _canvases[i].enabled = _canvasEnabled[i];
            }
        }

        public void OnCancelConfigure()
        {
            _canvasEnabled[(int)CANVAS.Formation] = true;
            _canvasEnabled[(int)CANVAS.Loadout] = false;

            for (int i = 0; i < _canvasEnabled.Length; i++)
            {
                _canvases[i].enabled = _canvasEnabled[i];
            }
        }

        /// <summary>
        /// Writes the loadout robot and pilot into the slot last chosen by OnConfigure, creating an
        /// empty deck first if none is held, and then returns to the formation canvas.
        /// </summary>
        public void OnAcceptConfigure()
        {
            if (_internalDeck == null)
            {
                _internalDeck = new Deck();
            }

            _internalDeck.SetDeckRobot(Slot, _loadoutRobot.Robot);
            _internalDeck.SetDeckPilot(Slot, _loadoutPilot.Pilot);

            _deck.SetModel(_internalDeck); //updates visuals

            _canvasEnabled[(int)CANVAS.Formation] = true;
            _canvasEnabled[(int)CANVAS.Loadout] = false;

            for (int i = 0; i < _canvasEnabled.Length; i++)
            {
                _canvases[i].enabled = _canvasEnabled[i];
            }
        }

        /// <summary>
        /// Only the lists that are currently active and enabled are refreshed.
        /// </summary>
        public override void Reload()
        {
            if (_robotList.isActiveAndEnabled)
            {
                _robotList.UpdateList();
            }

            if (_pilotList.isActiveAndEnabled)
            {
                _pilotList.UpdateList();
            }
        }

        /// <summary>
        /// Swapping a slot with itself is a no-op and never reaches the deck model.
        /// </summary>
        public void SwapRobot(int slotA, int slotB)
        {
            if (slotA == slotB)
            {
                return;
            }

            _deck.SwapRobot(slotA, slotB);
        }
        /// <summary>
        /// Same rule as SwapRobot: equal slots return without touching the deck model.
        /// </summary>
        public void SwapPilot(int slotA, int slotB)
        {
            if (slotA == slotB)
            {
                return;
            }

            _deck.SwapPilot(slotA, slotB);
        }
    }
}
