/*
 * Handles the skill point refill flow through popups. OnRefillClicked opens the refill popup.
 * OnConfirmRefill buys skill points through the purchase service when the gamer can pay the
 * current cost, and otherwise opens the bank popup. Each outcome, whether closing the refill
 * popup, a completed purchase or returning from the bank, is forwarded to an inspector event, so
 * the scene decides what happens next.
 */
using UnityEngine;
using UnityEngine.Events;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsSkillPointsRefillController : MonoEventController<GamerModel, CostPatternModel> {
        #region Fields
        [SerializeField]
        private UnityEvent _onCloseEvent;
        [SerializeField]
        private UnityEvent _onConfirmed;
        [SerializeField]
        private UnityEvent _onBackFromBank;
        #endregion

        #region CLU
        /// <summary>
        /// The popup is pushed by name, with OnClose as its close callback.
        /// </summary>
        public void OnRefillClicked() {
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel(
                    "Popups/RefillSkillPointsPopup",
                     this.OnClose)
                     );
        }

        /// <summary>
        /// Does nothing unless the gamer and the cost pattern are both present.
        /// </summary>
        public void OnConfirmRefill() {
            if(!CheckGamer()) {
                return;
            }
            if(!CheckCostPattern()) {
                return;
            }
            Gamer gamer = _model.Gamer;
            if(gamer.IsAffordable(_model2.Cost)) {
                // OnConfirm ignores the purchase response and only raises the confirmed event.
                Singleton<PurchaseService>.instance.SkillPointPurchase(OnConfirm, null);
            }
            else {
                // When the gamer cannot pay, the bank popup opens with no blocker, and returning
                // from it raises the back-from-bank event.
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel(
                        "Popups/ASCBankPopup",
                        this.OnBackFromBank, BlockerType.None
                    )
                );
            }
        }
        private bool CheckGamer() {
            if(_model == null) {
                return false;
            }
            if(_model.Gamer == null) {
                return false;
            }
            return true;
        }
        private bool CheckCostPattern() {
            if(_model2 == null) {
                return false;
            }
            if(_model2.Cost == null) {
                return false;
            }
            return true;
        }
        private void OnClose() {
            if(_onCloseEvent == null) {
                return;
            }
            _onCloseEvent.Invoke();
        }
        private void OnConfirm(CostPurchaseResponse response) {
            if(_onConfirmed == null) {
                return;
            }
            _onConfirmed.Invoke();
        }
        private void OnBackFromBank() {
            if(_onBackFromBank == null) {
                return;
            }
            _onBackFromBank.Invoke();
        }
        #endregion
    }
}
