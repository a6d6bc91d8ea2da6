/*
 * Writes the robot's AttackRangeBoost stat into a Text; the default "{0:n0}" drops decimals, so 3
 * reads as "3".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAttackRangeBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.AttackRangeBoost);
        }
    }
}
