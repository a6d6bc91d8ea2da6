/*
 * Shows a separate panel exactly when the robot has a Status, and hides it when the robot has
 * none.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotHasStatusView : BaseCompleteRobotView
    {
        public CompleteRobotHasStatusView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            Domain.Model.CompleteRobot robot = model.Robot;
            Domain.Model.RobotInfo info = robot.Status;
            bool canCheck = (info != null);

            this._statusViewPanel.SetActive(canCheck);
        }

        /// <summary>
        /// Assigned in the inspector; it can be any GameObject, not only the one this component
        /// sits on.
        /// </summary>
        [SerializeField]
        private GameObject _statusViewPanel;
    }
}
