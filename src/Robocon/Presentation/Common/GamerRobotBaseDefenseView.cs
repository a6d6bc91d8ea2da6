/*
 * Writes the robot's BaseDefense stat into a Text through the inspector format; the default
 * "{0:n0}" turns 800 into "800".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseDefenseView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.BaseDefense);
        }
    }
}
