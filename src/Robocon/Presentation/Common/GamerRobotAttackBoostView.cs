/*
 * Writes the robot's AttackBoost stat into a Text through the inspector format; the default
 * "{0:n0}" turns 40 into "40".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAttackBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.AttackBoost);
        }
    }
}
