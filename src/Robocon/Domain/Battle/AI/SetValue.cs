/*
 * Copies the robot held in one shared variable into another and always succeeds, so a later task
 * can read it under the second name.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescriptionAttribute("Gets the position of a robot and saves it to a variable")]
    [TaskCategory("Robot")]
    public class SetValue : RobotAction
    {
        [TooltipAttribute("Robot to get the values of")]
        public SharedRobot robotValue;
        [TooltipAttribute("Robot to store the value of")]
        public SharedRobot targetRobot;

        public override TaskStatus OnUpdate()
        {
            // Only the reference is assigned; a null source clears the target variable.
            targetRobot.Value = robotValue.Value;

            return TaskStatus.Success;
        }

        public override void OnReset()
        {

        }
    }
}
