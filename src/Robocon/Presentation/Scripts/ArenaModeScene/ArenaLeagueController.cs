/*
 * Handles the buttons on an arena league card. OnInfo opens the reward popup for the model's
 * league. OnEnter asks for confirmation with the league name put into the title and message, and
 * YES registers through ArenaService with the event and league ids. The registration callback
 * checks the event's state in master data. Only a pre-start event brings a thank-you popup and a
 * model reload.
 */
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
    using UnityEngine;
    using BridaFen.Common;
    using BridaFen.Common.Singleton;

    public class ArenaLeagueController : MonoBehaviour
    {
        [SerializeField]
        private Robocon.Presentation.Common.ArenaLeagueModel _model;
        /// <summary>
        /// Format strings whose {0} is filled with the league's Name.
        /// </summary>
        [SerializeField]
        private string _title = "Enter {0} League";
        [SerializeField]
        private string _confirm = "Select {0} League?\nNOTE: League will be locked in for the event.";
        [SerializeField]
        private string _success = "Thank you for your entry!!\nYou’ll be notified when the event starts.";
        public void OnInfo()
        {
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<ArenaLeague>("Popups/LeaderBoardRewardPopup", _model.ArenaLeague));
        }

        public void OnEnter()
        {
            if (_model == null)
            {
                return;
            }

            // One popup request shows the confirmation; only the YES button is added, so
            // registration starts only from there.
            var data = new MessagePopupRequestData(MessageType.None);
            data.Title = string.Format(_title, _model.ArenaLeague.Name);
            data.Message = string.Format(_confirm, _model.ArenaLeague.Name);

            data.AddButton("YES", OnYes);

            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data));
        }

        private void OnYes()
        {
            // OnSuccess is handed to the service as the completion callback.
            Singleton<ArenaService>.instance.Register(_model.ArenaLeague.EventId, _model.ArenaLeague.LeagueId, OnSuccess);
        }

        private void OnSuccess()
        {
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            // The event's state, looked up by the league's event id, decides the follow-up.
            var _event = masterData.GetEvent(_model.ArenaLeague.EventId);
            if (_event.State == EventState.PRE_START)
            {
                var data = new MessagePopupRequestData(MessageType.None);
                data.Title = string.Format(_title, _model.ArenaLeague.Name);
                // The success text has no placeholder, so it is shown as set.
                data.Message = string.Format(_success);
                data.AddEmptyButton("OK");
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data));
                // Reloads the league model after a pre-start registration.
                _model.Reload();
            }
            else if (_event.State == EventState.IN_PROGRESS)
            {
            }
        }
    }
}
