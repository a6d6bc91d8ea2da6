/*
 * Fires one of two inspector events depending on whether the gamer has reached the VIP cap on
 * skill point purchases for the current cost pattern. The check reruns whenever the gamer model or
 * the cost pattern model changes.
 */
using UnityEngine;
using UnityEngine.Events;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsSkillPointsRefillCappedController : MonoEventController<GamerModel, CostPatternModel> {
        #region Fields
        [SerializeField]
        private UnityEvent _onLimitReached;
        [SerializeField]
        private UnityEvent _onUnderLimit;
        #endregion

        #region MVP

        protected override void OnModelUpdate(GamerModel model) {
            CheckLimit();
        }
        protected override void OnModelUpdate(CostPatternModel model) {
            CheckLimit();
        }

        /// <summary>
        /// Nothing fires until both models and the cost exist, so neither event is raised for
        /// incomplete data.
        /// </summary>
        private void CheckLimit() {
            if(_model == null) {
                return;
            }
            if(_model.Gamer == null) {
                return;
            }
            if(_model2 == null) {
                return;
            }
            if(_model2.Cost == null) {
                return;
            }
            Gamer gamer = _model.Gamer;
            // The limit counts as reached when the purchases so far are not below the cap. With a
            // cap of 2, two purchases fire the limit event and one purchase fires the under-limit
            // event.
            bool vipAvailable = gamer.VIP.MaxSkillPointPurchase > gamer.GetCurrentCostCount(_model2.Cost.PatternId);
            if(!vipAvailable) {
                TriggerOnLimitReached();
            }
            else {
                TriggerUnderLimit();
            }
        }

        #endregion

        #region CLU
        private void TriggerOnLimitReached() {
            if(_onLimitReached == null) {
                return;
            }
            _onLimitReached.Invoke();
        }

        private void TriggerUnderLimit() {
            if(_onUnderLimit == null) {
                return;
            }
            _onUnderLimit.Invoke();
        }
        #endregion
    }
}
