/*
 * Writes the robot's InitSkillGaugeBoost stat into a Text through the inspector format; the
 * default "{0:n0}" shows a boost of 1 as "1".
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotInitialSkillGaugeBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.InitSkillGaugeBoost);
        }

        #endregion
    }
}
