/*
 * Writes the robot's BaseInitSkillGauge stat into a Text through the inspector format; with the
 * default "{0:n0}", a value of 2 reads "2".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseInitialSkillGaugeView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.BaseInitSkillGauge);
        }

        #endregion
    }
}
