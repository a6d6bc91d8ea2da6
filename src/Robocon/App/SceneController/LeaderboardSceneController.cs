using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Presentation.Scripts.LeaderboardScene;
using BridaFen.Robocon.Presentation.Scripts.Popups;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using BridaFen.Robocon.App.Audio;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;

namespace BridaFen.Robocon.App.SceneController
{
    /// <summary>
    /// Controller for the leaderboard scene.
    /// </summary>
    public class LeaderboardSceneController : SceneWithHudController<ThriftMasterData.Event> {

        /// <summary>
        /// Event data to be show
        /// </summary>
        [SerializeField]
        private EventModel _event;

        /// <summary>
        /// ArenaLeague data to be shown.
        /// </summary>
        [SerializeField]
        private ArenaLeagueModel _league;

        /// <summary>
        /// On initialization we need to set the event data to be show. It can differ
        /// for different calling popups, so we need to check <c>_modelData</c> that should contains
        /// this number. In case it is null, we will find current event and current league of the player.
        /// </summary>
        public override void Initialize() {
            // Base initialization runs first so the model data and HUD are in place before either
            // view model is set.
            base.Initialize ();

            ThriftMasterData.MasterData masterData = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData> ();

            // With no request data the scene picks the event itself: the player's current league
            // wins, otherwise the current event is used.
            if (this._modelData == null) {
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();

                ThriftMasterData.ArenaLeague league = gamer.GetCurrentLeague ();

                // A league the player is in fixes both the event and the league, so the master
                // data search below is skipped.
                if (league != null) {
                    ThriftMasterData.Event currentEvent = masterData.GetEvent (league.EventId);
                    this._event.SetModel (currentEvent);
                    this._league.SetModel (league);
                } else {
                    ThriftMasterData.Event currentEvent = masterData.GetCurrentEvent ();

                    // A missing or closing event builds a warning whose only button returns to
                    // HomeScene with PopUntil.
                    if (currentEvent == null
                        || currentEvent.State == EventState.CLOSING) {
                        MessagePopupRequestData reqData = new MessagePopupRequestData (MessageType.Warning);
                        reqData.Message = "The current event has ended.";
                        reqData.AddButton("GO TO HOME", () => {
                            SingletonUnit<SceneSystemController>.instance.Push (new SceneRequestModel ("HomeScene", SceneRequestType.PopUntil));
                        });
                    }
                    // This runs even when the event is missing or closing, so the event model may
                    // receive null.
                    this._event.SetModel (currentEvent);

                    // Takes the first league in master data whose EventId matches; if none
                    // matches, the league model is left as it was.
                    if (currentEvent != null)
                    foreach (ThriftMasterData.ArenaLeague buglage in masterData.ArenaLeague.Values) {
                        if (buglage.EventId == this._event.Event.Id) {
                            this._league.SetModel (buglage);
                            break;
                        }
                    }
                }
            } else {
                // Request data names the event directly, so the player's own league plays no part
                // here.
                this._event.SetModel (this._modelData);

                foreach (ThriftMasterData.ArenaLeague buglage in masterData.ArenaLeague.Values) {
                    if (buglage.EventId == this._modelData.Id) {
                        this._league.SetModel (buglage);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Callback for rewards button.
        /// </summary>
        public void OnRewards() {
            // The rewards popup gets whatever league is currently selected, including one chosen
            // later through OnSelectLeague.
            SingletonUnit<PopupSystemController>.instance.Push ( new PopupRequestModel<ThriftMasterData.ArenaLeague>("Popups/LeaderBoardRewardPopup", this._league.ArenaLeague));
        }

        /// <summary>
        /// Callback for me button.
        /// </summary>
        public void OnMe() {
            // The list is looked up on each tap rather than cached; if no list is found under this
            // scene, the tap does nothing.
            ArenaLeagueLeaderBoardList leaderBoard = this.gameObject.GetComponentInChildren<ArenaLeagueLeaderBoardList>();
            if (leaderBoard != null) {
                leaderBoard.Neighbors();
            }
        }

        /// <summary>
        /// Callback for top button.
        /// </summary>
        public void OnTop() {
            ArenaLeagueLeaderBoardList leaderBoard = this.gameObject.GetComponentInChildren<ArenaLeagueLeaderBoardList>();
            if (leaderBoard != null) {
                leaderBoard.Top();
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void OnWeekly() {
        }

        /// <summary>
        /// Callback method for league clicking. Update the displayed league.
        /// </summary>
        /// <param name="league">League.</param>
        public void OnSelectLeague(ThriftMasterData.ArenaLeague league) {
            // Only the league changes here; the event model keeps the event set during
            // initialization.
            this._league.SetModel(league);
        }
    }
}
