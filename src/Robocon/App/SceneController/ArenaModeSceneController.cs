/*
 * Drives an arena screen that shows one of three panels: league select, the main panel or opponent
 * select. The choice depends on the current event's state and on whether the gamer has a league.
 * Initialize either jumps straight to opponents when the arena state asks for it after a
 * leaderboard visit, or calls SelectPanel. It then subscribes SelectPanel to a per-second clock,
 * so the shown panel keeps following changes in the event's state. Buttons push leaderboard,
 * history, reward, info and deck-edit scenes or popups. The deck editor calls back into OnBattle,
 * which checks arena energy and then starts the battle against the stored opponent.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.Robocon.Presentation.EditDeck;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Supernova.Client;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class ArenaModeSceneController : BaseSceneController<ArenaModeSceneState>
    {
        /// <summary>
        /// Most handlers read _event.Event, so SetModel must have run before any of them;
        /// Initialize and SelectPanel do that.
        /// </summary>
        [SerializeField] private EventModel _event;
        [SerializeField] private GameObject _leagueSelect;
        [SerializeField] private GameObject _mainPanel;
        [SerializeField] private GameObject _opponentSelect;
        [SerializeField] private GameObject _leadeboardButton;
        [SerializeField] private ArenaRegistrationEventModel _registration;
        /// <summary>
        /// Shown by OnOpponents when the event is not in progress.
        /// </summary>
        [SerializeField] private string _standByMessage;
        [SerializeField] private string _noEventHistory;

        /// <summary>
        /// Gathered in Awake after the three panels are deactivated, and GetComponentsInChildren
        /// without includeInactive skips inactive objects, so canvases inside those panels are not
        /// in this array.
        /// </summary>
        private Canvas[] _canvases;

        /// <summary>
        /// Set by OnDeckEdit and handed to StartArenaBattle in OnBattle; it stays null if no deck
        /// edit has happened.
        /// </summary>
        private Opponent _opponent = null;

        /// <summary>
        /// Created once on the first Initialize and reused on later visits, because the component
        /// stays on this game object.
        /// </summary>
        private IClock _myClock;

        void Awake()
        {
            // Every panel starts hidden so that Initialize or SelectPanel decides which one
            // appears.
            _leagueSelect.SetActive(false);
            _mainPanel.SetActive(false);
            _opponentSelect.SetActive(false);
            SetPersistent(true);
            _canvases = gameObject.GetComponentsInChildren<Canvas>();
        }

        public override void Initialize()
        {
            base.Initialize();
            GameObjectUtility.SetActive(_canvases, true);

            // When returning from a leaderboard visit that asked to go back to opponents, this
            // overrides whatever model data the scene request carried.
            if (ArenaSceneState.instance.PostLeaderBoardAction ==
                ArenaSceneState.PostLeaderBoard.Opponent)
            {
                _modelData = ArenaModeSceneState.OPPONENT;
            }

            switch (_modelData)
            {
                case ArenaModeSceneState.OPPONENT:
                    // OnOpponents reads the event, which SelectPanel sets on the other path.
                    _event.SetModel(SuperNovaModelManager.Instance.Get<MasterData>().GetCurrentEvent());
                    OnOpponents();
                    break;
                default:
                    SelectPanel();
                    break;
            }

            if (_myClock == null)
            {
                _myClock = gameObject.AddComponent<LocalCoroutineClock>();
            }
            // Each tick reruns SelectPanel, so an event that moves from IN_PROGRESS to CLOSING
            // gets the end popup within about a second.
            _myClock.SubscribeToSeconds(UpdatePanel);

            var audioManager = (InstanceService.instance!.AudioManager.GetComponent<AudioManager>());
            audioManager.EnqueueCampainBGM((AudioClip)null);
            audioManager.PushState(AudioStateType.FrontendCampain, false);
        }

        public override void Deinitialize()
        {
            // Only the canvases and the tick subscription are undone; the clock component remains
            // for the next Initialize.
            GameObjectUtility.SetActive(_canvases, false);

            if (_myClock != null)
            {
                _myClock.UnsubscribeToSeconds(UpdatePanel);
            }
        }

        /// <summary>
        /// The tick value is ignored; this only adapts the clock callback to SelectPanel.
        /// </summary>
        private void UpdatePanel(long seconds)
        {
            SelectPanel();
        }

        private void SelectPanel()
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // late tick or service callback after destruction does nothing.
            if (this == null)
                return;
            var masterData = (SuperNovaModelManager.Instance!.Get<MasterData>());
            var mEvent = masterData.GetCurrentEvent();
            // The clock's ticks stop here, so the popup is pushed once; Initialize subscribes
            // again on the next visit.
            if (mEvent == null || mEvent.State == EventState.CLOSING)
            {
                if (_myClock != null)
                {
                    _myClock.UnsubscribeToSeconds(UpdatePanel);
                }
                var data = new MessagePopupRequestData(MessageType.Warning);
                data.Message =
                    "The current event has ended.";
                // The button pops this scene, and no panel is chosen on this path.
                data.AddButton("GO TO HOME", () =>
                {
                    SceneSystemController.instance.Pop();
                });
                var popupRequest = new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data);
                PopupSystemController.instance.Push(popupRequest);
                return;
            }

            _event.SetModel(mEvent);
            var gamer = (SuperNovaModelManager.Instance!.Get<Gamer>());
            var myArenaLeague = gamer.GetCurrentLeague();
            // With no league, or an event that has not started, league select is shown even if the
            // event state would allow more. Any state other than PRE_START, IN_PROGRESS or CLOSING
            // leaves the panels as they are.
            if (myArenaLeague == null || _event.Event.State == EventState.PRE_START)
            {
                OnLeagueSelect();
            }
            else if (_event.Event.State == EventState.IN_PROGRESS)
            {
                // Keeps the opponent panel on screen across ticks instead of resetting it to the
                // main panel every second.
                if (_opponentSelect.activeSelf)
                {
                    OnOpponents();
                }
                else
                {
                    OnMainPanel();
                }
            }
        }

        public void OnBack()
        {
            // Clearing the arena state stops the next Initialize from jumping straight to
            // opponents.
            ArenaSceneState.instance.Clear();
            ControlFooter(false);
            SceneSystemController.instance.Pop();
        }

        public void OnLeaderBoard()
        {
            SceneSystemController.instance.Push(new SceneRequestModel<ThriftMasterData.Event>("LeaderboardScene", _event.Event));
        }

        public void OnPreviousLeaderBoard()
        {
            // The variable is named gamer but holds the arena registration; nothing is pushed when
            // there is no previous event.
            var gamer = (SuperNovaModelManager.Instance!.Get<ArenaRegistration>());
            ThriftMasterData.Event previousEvent = gamer.PreviousEvent;
            if (previousEvent != null)
            {
                SceneSystemController.instance.Push(new SceneRequestModel<ThriftMasterData.Event>("LeaderboardScene", previousEvent));
            }
        }

        public void OnHistory()
        {
            // The request runs through ArenaService, and only its success callback opens the
            // history scene with the returned data.
            ArenaService.instance!.History(_event.Event.Id, OnHistorySuccess);
        }

        private void OnHistorySuccess(History battleHistory)
        {
            SceneSystemController.instance.Push(new SceneRequestModel<History>("BattleHistoryScene", battleHistory));
        }

        public void OnLeagueReward()
        {
            var gamer = (SuperNovaModelManager.Instance!.Get<Gamer>());
            // The league may be null if the gamer has none; it is passed to the popup as is.
            ArenaLeague myArenaLeague = gamer.GetCurrentLeague();
            PopupSystemController.instance.Push(
                    new PopupRequestModel<ArenaLeague>("Popups/LeaderBoardRewardPopup", myArenaLeague));
        }

        public void OnDailyEPReward()
        {
            var gamer = (SuperNovaModelManager.Instance!.Get<Gamer>());
            ArenaLeague myArenaLeague = gamer.GetCurrentLeague();
            PopupSystemController.instance.Push(new PopupRequestModel<ArenaLeague>("Popups/EPRewardPopup", myArenaLeague));
        }

        public void OnOpponents()
        {
            ControlFooter(false);
            ArenaSceneState.instance.SetOpponnetTab();
            // Opponents are reachable only while the event is in progress; otherwise a standby
            // popup appears and the main panel is shown instead.
            if (_event.Event.State == EventState.IN_PROGRESS)
            {
                _leagueSelect.SetActive(false);
                _mainPanel.SetActive(false);
                _opponentSelect.SetActive(true);
            }
            else
            {
                var data = new MessagePopupRequestData(MessageType.Information);
                data.Message = _standByMessage;
                data.AddEmptyButton("OK");
                var popupRequest = new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data);
                PopupSystemController.instance.Push(popupRequest);

                _leagueSelect.SetActive(false);
                _mainPanel.SetActive(true);
                _opponentSelect.SetActive(false);
            }
        }

        public void OnMainPanel()
        {
            ControlFooter(false);
            // The state is cleared before the early return, so it is cleared on every call,
            // including the per-second calls from SelectPanel.
            ArenaSceneState.instance.Clear();
            if (_mainPanel.activeSelf)
            {
                // SelectPanel calls this every second while the main panel is up, and this return
                // keeps RenewStatus from being sent on each tick.
                return;
            }

            ArenaService.instance!.RenewStatus(_event.Event.Id);
            _registration.SetModel(SuperNovaModelManager.Instance.Get<ArenaRegistration>().CurrentRegistrationEvent);

            _leagueSelect.SetActive(false);
            _mainPanel.SetActive(true);
            _opponentSelect.SetActive(false);
        }

        public void OnLeagueSelect()
        {
            ControlFooter(false);
            ArenaSceneState.instance.Clear();

            var arenaData = (SuperNovaModelManager.Instance!.Get<ArenaRegistration>());

            // Shows the previous-leaderboard button only when OnPreviousLeaderBoard would have an
            // event to open.
            if (arenaData.PreviousEvent == null)
            {
                _leadeboardButton.SetActive(false);
            }
            else
            {
                _leadeboardButton.SetActive(true);
            }
            // After the next successful ArenaService call, such as a league registration,
            // SelectPanel runs again and moves on from league select.
            ArenaService.instance.SubscribeOnceOnSuccess(SelectPanel);
            _leagueSelect.SetActive(true);
            _mainPanel.SetActive(false);
            _opponentSelect.SetActive(false);
        }

        public void OnDeckEdit(Opponent opponent)
        {
            _opponent = opponent;
            Deck currentDeck = null;
            // The first of the opponent's decks becomes the starting deck; with no decks the
            // editor opens with null.
            if (opponent.Decks.Count > 0)
            {
                List<Deck> arenaDecks = new List<Deck>(opponent.Decks.Values);
                currentDeck = arenaDecks[0];
            }

            // The editor receives OnBattle as its callback and calls it back with the chosen deck
            // and energy cost.
            var sceneModel = new EditDeckSceneModel(DeckType.ARENA_OFFENSE, OnBattle, currentDeck);
            SceneSystemController.instance.Push(new SceneRequestModel<EditDeckSceneModel>("EditDeckScene", sceneModel));
        }

        public void OnInfo()
        {
            var masterData = (SuperNovaModelManager.Instance!.Get<MasterData>());
            // If the event has no detail entry, nothing opens.
            if (masterData.EventDetail.ContainsKey(_event.Event.Id))
            {
                PopupSystemController.instance.Push(
                    new PopupRequestModel<string>("Popups/UrlPopup", masterData.EventDetail[_event.Event.Id].EventTipsURL));
            }
        }

        public void OnBattle(Deck deck, int energy)
        {
            // The state is checked again because the event may have ended while the deck was being
            // edited; in that case SelectPanel reroutes the screen.
            if (_event.Event.State == EventState.IN_PROGRESS)
            {
                var gamer = (SuperNovaModelManager.Instance!.Get<Gamer>());

                // EPが足りているか確認する
                if (gamer.Stats.CalculatedArenaEnergy < energy)
                {
                    // For example, an energy cost of 3 with a calculated arena energy of 2 shows
                    // the energy popup and starts no battle.
                    PopupSystemController.instance.Push(new PopupRequestModel("Popups/ArenaEnergyPopup", BlockerType.None));
                    return;
                }

                // The first argument is built from the event id, so event 7 gives "Arena7".
                BattleService.instance.StartArenaBattle($"Arena{_event.Event.Id}", _event.Event.Id, energy, deck,
                    _opponent);
            }
            else
            {
                SelectPanel();
            }
        }

        /// <summary>
        /// The flag is inverted: true hides the footer and false shows it. Every call in this class
        /// passes false, so each panel change shows the footer.
        /// </summary>
        private void ControlFooter(bool activate)
        {
            var opponentFooter = InstanceService.instance!.GetBotHud() as MainFooterImpl;
            if (opponentFooter == null)
            {
                // Nothing happens when the bottom HUD is not a MainFooterImpl.
                return;
            }

            if (activate)
            {
                opponentFooter.Hide();
            }
            else
            {
                opponentFooter.Show();
            }
        }

        public override void HandleBackButton(out bool handled)
        {
            // The hardware back button is always reported as handled and behaves the same as the
            // on-screen back button.
            handled = true;
            OnBack();
        }
    }
}
