/*
 * Writes the robot's MobilityBoost stat into a Text through the inspector format; the default
 * "{0:n0}" turns 250 into "250".
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotMobilityBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, (model.RobotStats.MobilityBoost));
        }

        #endregion
    }
}
