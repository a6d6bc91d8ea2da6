/*
 * Enables or disables a refill button from the gamer and the current cost pattern, rerunning the
 * check whenever either model changes. Up to three conditions, each switchable in the inspector,
 * are combined with AND: the gamer can afford the cost, skill points are below the maximum, and
 * the VIP purchase limit for this pattern is not yet used up.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Robocon.Presentation;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsRefillSkillPointButtonController : MonoEventController<GamerModel, CostPatternModel> {
        #region Fields
        [SerializeField] private Button _target;
        [SerializeField] private bool _checkAffordable = true;
        [SerializeField] private bool _checkAvailable = true;
        [SerializeField] private bool _checkVIPLimit = true;
        #endregion
        #region MVP

        protected override void OnModelUpdate(GamerModel model) {
            CheckPrice();
        }
        protected override void OnModelUpdate(CostPatternModel model) {
            CheckPrice();
        }

        /// <summary>
        /// If either model or its payload is missing, the button keeps its last interactable state.
        /// </summary>
        private void CheckPrice() {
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
            // Starts true, so with every check switched off the button is always enabled.
            bool affordable = true;
            if(_checkAffordable) {
                affordable = gamer.IsAffordable(_model2.Cost);
            }
            if(_checkAvailable) {
                bool available = gamer.Stats.CalculatedSkillPoints < gamer.Stats.MaxSkillPoints;
                affordable = affordable && available;
            }
            if(_checkVIPLimit) {
                // Compares the purchases already made under this pattern ID with the VIP cap. With
                // a cap of 3 and 3 purchases made, the refill is blocked.
                bool vipAvailable = gamer.VIP.MaxSkillPointPurchase > gamer.GetCurrentCostCount(_model2.Cost.PatternId);
                affordable = affordable && vipAvailable;
            }

            this.ChangeState(affordable);
        }
        private void ChangeState(bool affordable) {
            if(_target == null) {
                return;
            }
            _target.interactable = affordable;
        }
        #endregion
    }
}
