/*
 * Writes CriticalMultiplierBoost as a percentage: the value is multiplied by 100, so 0.2 reads
 * "20%" under the default "{0:n0}%".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotCritMultBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}%";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.CriticalMultiplierBoost * 100);
        }
    }
}
