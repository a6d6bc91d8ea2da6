/*
 * Writes the skill gauge from the robot's Status into a Text through the inspector format; without
 * a Status the text keeps whatever it already held.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotSkillCountView : BaseCompleteRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0}";

        public CompleteRobotSkillCountView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            Domain.Model.CompleteRobot robot = model.Robot;
            Domain.Model.RobotInfo info = robot.Status;
            bool canCheck = (info != null);

            if (canCheck)
            {
                int num = robot.Robot.InitSkillGauge;
                num = info.SkillGauge;
                // With the default "{0}" and a SkillGauge of 3 the text is "3", and a format such
                // as "x{0}" gives "x3".
                this._uiComponent.text = string.Format(this._format, num );
            }
        }
    }
}
