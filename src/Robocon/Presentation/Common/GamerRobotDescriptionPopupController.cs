/*
 * Opens the robot description popup for the robot held by the bound GamerRobotModel.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotDescriptionPopupController : MonoEventController<GamerRobotModel>
    {
        public void OpenDescriptionPopup()
        {
            // Does nothing until a model is bound and holds a robot, so the popup never gets a
            // null payload.
            if (_model == null) {
                return;
            }

            if (_model.Robot == null) {
                return;
            }

            // The popup is found by resource path and receives the GamerRobot as its data.
            SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(new PopupRequestModel<GamerRobot>("Popups/RobotDescriptionPopup", _model.Robot));
        }
    }
}
