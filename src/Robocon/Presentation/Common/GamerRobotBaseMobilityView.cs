/*
 * Writes the robot's BaseMobility stat into a Text through the inspector format; the default
 * "{0:n0}" shows 1250 as "1,250" in English.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseMobilityView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, (model.RobotStats.BaseMobility));
        }

        #endregion
    }
}
