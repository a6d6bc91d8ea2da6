/*
 * Opens the grade parts popup for the master data of the robot in the bound model.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotRobotModuleItemController : MonoEventController<GamerRobotModel>
    {
        public void OnPartsClicked() {
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<Robot>("Popups/GradePartsPopup", _model.Robot.Master));
        }
    }
}
