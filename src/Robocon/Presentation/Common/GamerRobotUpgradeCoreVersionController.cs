/*
 * Handles the core (OS) version upgrade button. It first checks that a robot ready for a core
 * upgrade and a gamer are bound. It then compares the next version's cost with the gamer's cash.
 * If cash is short, it opens the insufficient-currency popup and fires _onNotEnoughCashEvent once
 * that popup is Ready. Otherwise it asks RobotService to upgrade and, in the callback, opens the
 * version-up cut-in with ShowSkillGain attached, then fires _event once the cut-in is Ready.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotUpgradeCoreVersionController : MonoEventController<GamerRobotModel, GamerModel>
    {
        [SerializeField]
        private UnityEvent _event;
        [SerializeField]
        private UnityEvent _onNotEnoughCashEvent;

        public void OnUpgradeCoreVersionClicked() {
            if (!CheckRobotModel()) {
                return;
            }

            if (!CheckGamerModel()) {
                return;
            }
            
            int upgradeCost = _model.Robot.NextVersion.Cost; // This should always be set because if it's null we can't upgrade
            int cash = _model2.Gamer.Cash;

            // Only a cost above cash blocks the upgrade: cost 500 with cash 500 upgrades, cost 501
            // with cash 500 opens the popup.
            if (upgradeCost > cash) {
                // The cash item is read from master data, indexed by the Cash store constant cast
                // to int, and handed to the popup to show.
                Item cashItem = SuperNovaModelManager.Instance.Get<MasterData>().Item[(int)Const.Store.Cash];
                var response = SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new MVP.Popups.Messages.PopupRequestModel<Thrift.Protocol.TBase>("Popups/InsufficientCurrencyPopup", cashItem));
                response.Subscribe(OnNotNoughCashPopupOpen);
            } else {
                RobotService robotService = Singleton<RobotService>.instance;
                // OnVersionUp is handed to the service as its completion callback; nothing else
                // happens here.
                robotService.UpgradeOS(_model.Robot.RobotBodyId, OnVersionUp);
            }
        }

        private void OnVersionUp()
        {
            // ShowSkillGain goes along with the request for the popup to call; the response is
            // watched for Ready.
            var response = SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new MVP.Popups.Messages.PopupRequestModel<GamerRobot>("Popups/OsVersionUpCutIn", _model.Robot, ShowSkillGain));
            response.Subscribe(OnPopupOpen);
        }

        private void OnNotNoughCashPopupOpen(MVP.Popups.Messages.PopupResponseModel model) {
            // Any state other than Ready is ignored, so the event fires only when the popup
            // actually opened.
            if (model.CurrentState != MVP.Popups.Messages.PopupResponseState.Ready) {
                return;
            }
            
            if(_onNotEnoughCashEvent == null){
                return;
            }
            
            _onNotEnoughCashEvent.Invoke();
        }

        private void OnPopupOpen(MVP.Popups.Messages.PopupResponseModel model) {
            if (model.CurrentState != MVP.Popups.Messages.PopupResponseState.Ready) {
                return;
            }
            TriggerMainEvent();
        }

        /// <summary>
        /// Picks the first unlocked skill whose required core version equals the robot's current OS
        /// version and shows its unlock cut-in. When no skill matches, nothing is shown.
        /// </summary>
        private void ShowSkillGain()
        {
            GamerRobotSkill unlockedSkill = null;
            foreach (var skill in _model.Robot.UnlockedSkills()) {
                if (skill.Skill.ReqCoreVer == _model.Robot.OSVer) {
                    unlockedSkill = skill;
                    break;
                }
            }
            
            if (unlockedSkill != null) {
                var data = new RobotSkillDetailDataModel(_model.Robot, unlockedSkill, true);
                SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new MVP.Popups.Messages.PopupRequestModel<RobotSkillDetailDataModel>("Popups/SkillUnlockedCutIn", data));
            }
        }

        private void TriggerMainEvent() {
            if (_event == null) {
                return;
            }
            _event.Invoke();
        }

        /// <summary>
        /// All three conditions must hold: a bound model, a robot in it, and the robot flagged
        /// ready for a core upgrade.
        /// </summary>
        private bool CheckRobotModel() {
            if (_model == null) {
                return false;
            }

            if (_model.Robot == null) {
                return false;
            }

            if (!_model.Robot.IsReadyForCoreUpgrade) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Requires a bound gamer model that holds a gamer, whose cash is read next.
        /// </summary>
        private bool CheckGamerModel() {
            if (_model2 == null) {
                return false;
            }

            if (_model2.Gamer == null) {
                return false;
            }

            return true;
        }
    }
}
