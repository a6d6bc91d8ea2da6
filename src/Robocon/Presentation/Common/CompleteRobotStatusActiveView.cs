/*
 * Turns the GameObject holding its LayoutElement on when the robot has a Status and off when it
 * has none, so the hidden element also drops out of its layout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotStatusActiveView : BaseCompleteRobotView<LayoutElement>
    {
        public CompleteRobotStatusActiveView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            Domain.Model.CompleteRobot robot = model.Robot;
            Domain.Model.RobotInfo info = robot.Status;

            _uiComponent.gameObject.SetActive(info != null);
        }
    }
}
