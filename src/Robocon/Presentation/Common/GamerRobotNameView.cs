/*
 * Shows the master Name upper-cased, so "Titan" reads "TITAN"; a failed check empties the text
 * instead of leaving the previous robot's name.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNameView : BaseGamerRobotView<Text>
    {
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = model.Robot.Master.Name.ToUpper();
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Empty;
        }

        #endregion
    }
}
