/*
 * Stores the body origin of a shared robot in locationOutput and succeeds, or fails without
 * writing anything when the robot variable is empty.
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
    public class GetRobotPosition : RobotAction
    {
        [TooltipAttribute("Robot to store location of")]
        public SharedRobot targetRobot;
        [TooltipAttribute("Variable to save location to")]
        [RequiredField]
        public SharedVector3 locationOutput;

        public override TaskStatus OnUpdate()
        {
            if (targetRobot.Value == null)
            {
                return TaskStatus.Failure;
            }

            // The position is read fresh on each update, so the output tracks a moving robot only
            // while this task keeps being run.
            IBodyComponent body = targetRobot.Value.GetComponent<IBodyComponent>();
            locationOutput.Value = body.Origin;

            return TaskStatus.Success;
        }

        public override void OnReset()
        {

        }
    }
}
