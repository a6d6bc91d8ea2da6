/*
 * Fills a slider with current HP from the robot's Status, using the stat Hp as the maximum, and
 * leaves the slider untouched when Status is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotHPView : BaseCompleteRobotView<Slider>
    {
        public CompleteRobotHPView() : base()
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
                Domain.Stats.RobotStats stats = robot.Stats;
                int hp = stats.Hp;
                float value = info.HP;
                // Max is set before value because a Slider clamps its value to its range; with Hp
                // 1200 and HP 300, and a zero minimum, the bar ends a quarter full.
                this._uiComponent.maxValue = (float)hp;
                this._uiComponent.value = value;
            }
        }
    }
}
