/*
 * Shows or hides a target object depending on whether the gamer can unlock the robot body held by
 * the robot body model. The check reruns on every update of that model.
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
    public class GamerUnlockableRobotController : MonoEventController<RobotBodyModel> {
        #region Fields
        [SerializeField]
        private GameObject _target;
        #endregion
        #region Life cycle

        protected override void OnModelUpdate(RobotBodyModel model) {
            if(model == null ) {
                return;
            }
            if(model.Body == null) {
                return;
            }
            CheckForUnlock();
        }

        #endregion

        #region Behavior
        private void CheckForUnlock() {
            if(_model == null) {
                return;
            }
            // The gamer is fetched from the SuperNova model manager on each check rather than from
            // a bound model, so a change to the gamer alone does not refresh the target.
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            GameObjectUtility.SetActive(_target, gamer.CanUnlockRobot(_model.Body));
        }
        #endregion
    }
}
