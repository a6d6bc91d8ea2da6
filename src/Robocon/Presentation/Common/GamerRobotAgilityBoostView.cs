/*
 * Writes the robot's AgilityBoost stat into a Text; the default "{0:n0}" shows no decimals and
 * groups thousands, so 1234 reads "1,234" in an English culture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAgilityBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, (model.RobotStats.AgilityBoost));
        }

        #endregion
    }
}
