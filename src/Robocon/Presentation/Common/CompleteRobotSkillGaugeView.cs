/*
 * Fills a slider with the Status skill gauge out of the constant SKILL_GAUGE_MAX; a robot without
 * a Status leaves the slider as it was.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotSkillGaugeView : BaseCompleteRobotView<Slider>
    {
        public CompleteRobotSkillGaugeView() : base()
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
                int max = Domain.Model.Const.SKILL_GAUGE_MAX;
                int value = robot.Robot.InitSkillGauge;
                value = info.SkillGauge;
                // Maximum goes first because the Slider clamps value to its range, and a gauge
                // above the old maximum would otherwise be cut down.
                this._uiComponent.maxValue = (float)max;
                this._uiComponent.value = (float)value;
            }
        }
    }
}
