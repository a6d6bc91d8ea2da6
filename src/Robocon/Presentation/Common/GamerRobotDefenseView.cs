/*
 * Writes the robot's current Defense stat into a Text; with the default "{0:n0}", 3100 reads
 * "3,100" in an English culture.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotDefenseView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, (model.RobotStats.Defense));
        }
    }
}
