/*
 * Writes RobotStats.Level into a Text with a fixed "{0}" format, so level 12 reads "12", and
 * empties the text when the check fails.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotLevelView : BaseGamerRobotView<Text>
    {
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format("{0}", model.RobotStats.Level);
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Empty;
        }

        #endregion
    }
}
