/*
 * Shows how many of a robot module, taken from the Part of the module model, the player holds. The
 * value is recomputed on each change to the gamer model or the robot module model and written into
 * the count model.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerRobotModuleCountController : MonoEventController<GamerModel, RobotModuleModel> {
        #region Fields
        [SerializeField]
        private GamerObjectCountModel _countModel;
        #endregion
        #region MVP

        protected override void OnModelUpdate(RobotModuleModel model) {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model) {
            UpdateCount();
        }

        /// <summary>
        /// Stops before writing anything if the gamer, the module model, its part or the count
        /// target is missing.
        /// </summary>
        private void UpdateCount() {
            //------------------
            //Validation:
            if(_model == null) {
                return;
            }
            if(_model.Gamer == null) {
                return;
            }
            if(_model2 == null) {
                return;
            }
            if(_model2.Part == null) {
                return;
            }
            if(_countModel == null) {
                return;
            }
            //------------------
            //Logic:
            Gamer gamer = _model.Gamer;
            // RobotModules maps the part ID, as a string, to a count; a part the player has never
            // obtained is shown as 0 rather than skipped.
            string moduleId = _model2.Part.Id.ToString();
            if(gamer.RobotModules.ContainsKey(moduleId)) {
                _countModel.SetCount(gamer.RobotModules[moduleId]);
            }
            else {
                _countModel.SetCount(0);
            }
        }

        #endregion
    }
}
