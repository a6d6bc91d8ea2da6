/*
 * Writes the robot's HpBoost stat into a Text through the inspector format; with the default
 * "{0:n0}", 1500 reads "1,500" in an English culture.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotHPBoostView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.HpBoost);
        }

        #endregion
    }
}
