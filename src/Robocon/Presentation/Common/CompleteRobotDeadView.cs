/*
 * Shows its Image's GameObject only when the robot has a Status whose HP is zero or below;
 * otherwise the image is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotDeadView : BaseCompleteRobotView<Image>
    {
        public CompleteRobotDeadView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            Domain.Model.CompleteRobot robot = model.Robot;
            Domain.Model.RobotInfo info = robot.Status;
            bool canCheck = (info != null);

            // Starts as alive, so a missing Status hides the image; HP of 0 or -5 counts as dead,
            // 0.5 does not.
            bool isDead = false;
            if (canCheck)
            {
                float value = info.HP;
                isDead = (value <= 0);
            }
            this._uiComponent.gameObject.SetActive(isDead);
        }
    }
}
