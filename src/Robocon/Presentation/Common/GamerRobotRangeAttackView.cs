/*
 * Shows the summed ranged attack of the robot, rounded and grouped by the "n0" format; for
 * example, 12345 shows as "12,345" under an English culture.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotRangeAttackView : BaseGamerRobotView<Text>
    {
        protected override void OnAllChecked(GamerRobotModel model)
        {
            _uiComponent.text = string.Format("{0:n0}", model.RobotStats.RangedAttack.GetSum());
        }
    }
}
