/*
 * Robot behavior tree task that reports Success on every update; its target robot and taunt radius
 * are exposed as designer fields.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Update the Taunt status of a robot.")]
    public class SetTaunt : RobotAction
    {
        [TooltipAttribute("Robot to apply taunt to (defaults to self if not set)")]
        public SharedRobot targetRobot;
        /// <summary>
        /// A plain float rather than a shared variable, so it is set per task in the designer.
        /// </summary>
        [TooltipAttribute("Radius of said taunt")]
        public float tauntRadius;

        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public override void OnReset()
        {

        }
    }
}
