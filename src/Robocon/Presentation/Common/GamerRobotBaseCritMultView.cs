/*
 * Writes BaseCriticalMultiplier as a percentage: the value is multiplied by 100, so 1.5 reads
 * "150%" under the default "{0:n0}%".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseCritMultView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}%";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.BaseCriticalMultiplier * 100);
        }
    }
}
