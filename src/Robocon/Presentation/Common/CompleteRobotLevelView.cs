/*
 * Writes the robot's stat Level into a Text through the inspector format, whether or not the robot
 * has a Status.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotLevelView : BaseCompleteRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0}";

        public CompleteRobotLevelView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            Domain.Model.CompleteRobot robot = model.Robot;

            Domain.Stats.RobotStats stats = robot.Stats;
            int level = stats.Level;
            // With format "Lv.{0}" and Level 7 the text reads "Lv.7"; the default "{0}" gives just
            // "7".
            this._uiComponent.text = string.Format(this._format, level);
        }
    }
}
