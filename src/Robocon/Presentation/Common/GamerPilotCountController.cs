/*
 * Shows whether the player owns a pilot, as a count of 1 or 0. On a change to either the gamer
 * model or the pilot model, it checks the gamer's pilot dictionary for the pilot's family ID and
 * writes the result into the count model.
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
    public class GamerPilotCountController : MonoEventController<GamerModel, PilotModel> {
        #region Fields
        [SerializeField]
        private GamerObjectCountModel _countModel;
        #endregion
        #region MVP

        protected override void OnModelUpdate(PilotModel model) {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model) {
            UpdateCount();
        }

        /// <summary>
        /// If any model, payload or the count target is missing, the method returns and the
        /// previous count is left untouched.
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
            if(_model2.Pilot == null) {
                return;
            }
            if(_countModel == null) {
                return;
            }
            //------------------
            //Logic:
            Gamer gamer = _model.Gamer;
            // Ownership is looked up by family ID and only presence is tested, so the value
            // written is a flag and never exceeds 1.
            int pilotId = _model2.Pilot.FamilyId;
            if(gamer.Pilots.ContainsKey(pilotId)) {
                _countModel.SetCount(1);
            }
            else {
                _countModel.SetCount(0);
            }
        }

        #endregion
    }
}
