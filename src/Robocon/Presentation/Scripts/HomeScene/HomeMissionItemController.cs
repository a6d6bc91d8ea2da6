/*
 * Drives one mission row. OnClaim asks MissionService to claim the mission; on reply,
 * MissionCutinShow pushes the mission reward cut-in, then a level-up cut-in when the response
 * reports one. OnGo clears open popups and loads the mission's target screen through
 * GameDriverController.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.GameDriver;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeMissionItemController : MonoBehaviour {

        [SerializeField]
        private MissionModel _model;

        //========================================================================
        //   Event Handler
        //========================================================================
        public void OnClaim() {
            // With no model assigned, the claim does nothing.
            if (_model == null) {
                return;
            }
            Singleton<MissionService>.instance.ClaimMission(_model.Mission.Id, MissionCutinShow);
        }

        public void OnGo() {
            PopupSystemController.instance.Clear();
            // The screen parameter is passed only when the Thrift isset flag marks it as set, so
            // an unset ScreenParam is never forwarded.
            if (_model.Mission.__isset.screenParam) {
                GameDriverController.Load(_model.Mission.Screen, _model.Mission.ScreenParam);
            } else {
                GameDriverController.Load(_model.Mission.Screen);
            }
        }

        //========================================================================
        //   Functions
        //========================================================================
        private void MissionCutinShow(ClaimResponse response) {            
            // The reward cut-in is pushed before the null check, so it appears even when the
            // response is null; only the level-up cut-in depends on the response.
            PopupSystemController.instance.Push(new PopupRequestModel<ThriftMasterData.Achievement>("Popups/MissionRewardCutIn", _model.Mission));

            if (response == null) {
                return;
            }

            if (response.IsLevelUp) {
                PopupSystemController.instance.Push(new PopupRequestModel("Popups/PlayerLevelUpCutIn"));
            }
        }
    }
}
