/*
 * Enables the grade-upgrade Button only when the robot master names a RequiredModule and its
 * UserCount reaches UpgradeModuleCount. A missing module or a failed check disables the button.
 */
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotUpgradeGradeAvailableView : BaseGamerRobotView<Button>
    {
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            // Holding 3 modules against a requirement of 5 disables the button; holding exactly 5
            // enables it, since only a smaller count fails.
            RobotModule module = _model.Robot.Master.RequiredModule;
            if (module == null)
            {
                this._uiComponent.interactable = false;
            }
            else if (module.UserCount < _model.Robot.Master.UpgradeModuleCount)
            {
                this._uiComponent.interactable = false;
            }
            else
            {
                this._uiComponent.interactable = true;
            }

        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            this._uiComponent.interactable = false;
        }

        #endregion
    }
}
