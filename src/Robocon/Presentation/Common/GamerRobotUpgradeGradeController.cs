/*
 * Handles the grade upgrade button. A bound robot must have a required module and own at least the
 * module count needed to upgrade. Cash comes from the model manager's Gamer; if the next grade
 * costs more than that, the insufficient-currency popup opens and _onNotNoughCash fires once it is
 * Ready. Otherwise RobotService upgrades the robot, the upgrade cut-in opens, and _event fires
 * when it is Ready.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotUpgradeGradeController : MonoEventController<GamerRobotModel>
    {
        [SerializeField]
        private UnityEvent _event;
        [SerializeField]
        private UnityEvent _onNotNoughCash;

        public void OnUpgradeGradeClicked() {
            if (_model == null) {
                return;
            }

            if (_model.Robot == null) {
                return;
            }

            RobotModule module = _model.Robot.Master.RequiredModule;
            // With no required module defined, the click does nothing.
            if (module == null) {
                return;
            }
            
            // The player must own enough modules: for example, 4 owned with 5 needed returns
            // without any popup.
            if (module.UserCount < _model.Robot.Master.UpgradeModuleCount) {
                return;
            }
			
            // Show the Insufficient Cash Pop Up if the player doesn't have enough money to go to the next grade
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // The cost check is strict, so cash equal to the cost is enough to upgrade.
            if (_model.Robot.Master.NextGradeCost > gamer.Cash){
                
                Item cashItem = SuperNovaModelManager.Instance.Get<MasterData>().Item[(int)Const.Store.Cash];
                var response = SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new MVP.Popups.Messages.PopupRequestModel<Thrift.Protocol.TBase>("Popups/InsufficientCurrencyPopup", cashItem));
                response.Subscribe(OnNotEnoughCashPopupOpen);
                return;
            }

            RobotService robotService = Singleton<RobotService>.instance;
            // OnUpgrade is passed as the service's completion callback and opens the cut-in.
            robotService.Upgrade(_model.Robot.RobotBodyId, OnUpgrade);
        }

        private void OnUpgrade() {
            var response = SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new MVP.Popups.Messages.PopupRequestModel<GamerRobot>("Popups/UpgradeRobotCutIn", _model.Robot));
            response.Subscribe(OnPopupOpen);
        }

        private void OnNotEnoughCashPopupOpen(MVP.Popups.Messages.PopupResponseModel response) {
            // Only the Ready state fires the event; other states are ignored.
            if (response.CurrentState != MVP.Popups.Messages.PopupResponseState.Ready) {
                return;
            }
            if (_onNotNoughCash == null) {
                return;
            }
            _onNotNoughCash.Invoke();
        }

        private void OnPopupOpen(MVP.Popups.Messages.PopupResponseModel response) {
            // The success event waits until the cut-in is Ready, just like the cash-shortage path.
            if (response.CurrentState != MVP.Popups.Messages.PopupResponseState.Ready) {
                return;
            }
            if (_event == null) {
                return;
            }
            _event.Invoke();
        }
    }
}
