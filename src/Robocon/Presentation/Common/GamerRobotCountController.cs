/*
 * Shows whether the player owns a robot body, as a count of 1 or 0. The value is recomputed
 * whenever the gamer model or the robot body model changes, by checking the gamer's RobotBodys
 * dictionary for the body's family ID.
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
    public class GamerRobotCountController : MonoEventController<GamerModel, RobotBodyModel> {
        #region Fields
        [SerializeField]
        private GamerObjectCountModel _countModel;
        #endregion
        #region MVP

        protected override void OnModelUpdate(RobotBodyModel model) {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model) {
            UpdateCount();
        }

        /// <summary>
        /// Validation returns early, so the count model keeps its last value while either model or
        /// the count target is unavailable.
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
            if(_model2.Body == null) {
                return;
            }
            if(_countModel == null) {
                return;
            }
            //------------------
            //Logic:
            Gamer gamer = _model.Gamer;
            // Membership is tested by family ID, which makes this a presence flag: the value
            // written is 1 or 0, never a quantity.
            int robotFamilyId = _model2.Body.FamilyId;
            if(gamer.RobotBodys.ContainsKey(robotFamilyId)) {
                _countModel.SetCount(1);
            }
            else {
                _countModel.SetCount(0);
            }
        }

        #endregion
    }
}
