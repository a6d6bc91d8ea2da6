/*
 * Shows how many copies of a pilot module the player holds. Any change to the gamer model or the
 * pilot module model reruns the lookup, which reads the stored number from the gamer's
 * PilotModules dictionary into the count model.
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
    public class GamerPilotModuleCountController : MonoEventController<GamerModel, PilotModuleModel> {
        #region Fields
        [SerializeField]
        private GamerObjectCountModel _countModel;
        #endregion
        #region MVP

        protected override void OnModelUpdate(PilotModuleModel model) {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model) {
            UpdateCount();
        }

        /// <summary>
        /// Returns early, leaving the count as it was, if the gamer, the module model, its module
        /// or the count model is missing.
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
            if(_model2.PilotModule == null) {
                return;
            }
            if(_countModel == null) {
                return;
            }
            //------------------
            //Logic:
            Gamer gamer = _model.Gamer;
            // The dictionary is keyed by the module ID as a string and holds the count itself as
            // the value; an absent key displays 0.
            string moduleId = _model2.PilotModule.Id.ToString();
            if(gamer.PilotModules.ContainsKey(moduleId)) {
                _countModel.SetCount(gamer.PilotModules[moduleId]);
            }
            else {
                _countModel.SetCount(0);
            }
        }

        #endregion
    }
}
