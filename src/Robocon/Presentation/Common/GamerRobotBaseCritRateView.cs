/*
 * Writes BaseCriticalRate as a percentage: the value is multiplied by 100, so 0.25 reads "25%"
 * under the default "{0:n0}%".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseCritRateView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}%";

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.BaseCriticalRate * 100);
        }
    }
}
