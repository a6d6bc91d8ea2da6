/*
 * Shows the body's maximum summed ranged attack in the Text, through a format string that defaults
 * to "{0:n0}" and can be changed per instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class RobotBodyMaxRangedAttack : BaseRobotBodyView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";

        protected override void OnAllChecked(RobotBodyModel model)
        {
            _uiComponent.text = string.Format(_format, model.BodyStats.MaxSumRangedAttack);
        }
    }
}
