/*
 * Shows the robot's forward speed, rounded and grouped by the "n0" format; for example, 1234.6
 * shows as "1,235".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotSpeedView : BaseGamerRobotView<Text>
    {
        protected override void OnAllChecked(GamerRobotModel model)
        {
            _uiComponent.text = string.Format("{0:n0}", model.RobotStats.Speed.Forward);
        }
    }
}
