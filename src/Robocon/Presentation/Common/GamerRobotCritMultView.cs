/*
 * Writes the current CriticalMultiplier as a percentage: the value is multiplied by 100, so 1.75
 * reads "175%" by default.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotCritMultView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}%";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.CriticalMultiplier * 100);
        }
    }
}
