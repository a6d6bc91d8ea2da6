/*
 * Enables a Button only while the robot reports IsReadyForCoreUpgrade; a robot that is not ready,
 * or a model that fails the check, leaves it non-interactable.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotUpgradeCoreVersionView : BaseGamerRobotView<Button>
    {
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            if (model.Robot.IsReadyForCoreUpgrade)
            {
                this._uiComponent.interactable = true;
            }
            else
            {
                this._uiComponent.interactable = false;
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            this._uiComponent.interactable = false;
        }

        #endregion
    }
}
