/*
 * Keeps a cost pattern model in step with the gamer. When the component is enabled, and on every
 * gamer model update, it reads the skill point recharge cost pattern ID from the key-value
 * settings. It then asks the gamer for its current pattern for that ID and pushes the result into
 * the serialized cost model.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers {

    public class SkillPointsCostPattern : MonoEventController<GamerModel> {

        [SerializeField] private CostPatternModel _costModel;

        protected override void OnEnable() {
            base.OnEnable();
            this.UpdateModel();
        }
        protected override void OnModelUpdate(GamerModel model) {
            this.UpdateModel();
        }

        private void UpdateModel() {
            // If the gamer model, its gamer or the target cost model is missing, the method
            // returns silently and the cost model keeps whatever it held before.
            if(this._model == null) {
                return;
            }
            if(this._model.Gamer == null) {
                return;
            }
            if(this._costModel == null) {
                return;
            }
            int costPatternID = KeyValue.GetIntValue("skill_point_recharge_cost_pattern", 0);
            Gamer gamer = this._model.Gamer;
            CostPattern pattern = gamer.GetCurrentCostPattern(costPatternID);
            this._costModel.SetModel(pattern);
        }
    }
}
