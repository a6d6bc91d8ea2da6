/*
 * Opens the robot details popup for the robot held by the bound GamerRobotModel.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotDetailPopupTriggerController : MonoEventController<GamerRobotModel>
    {
        public void OpenDetailPopup() {
            // Returns quietly when no model is bound or it holds no robot, so no popup opens
            // without data.
            if (_model == null) {
                return;
            }

            if (_model.Robot == null) {
                return;
            }
            
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<GamerRobot>("Popups/RobotDetailsPopup", _model.Robot));
        }
    }
}
