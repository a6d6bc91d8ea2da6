/*
 * Behavior tree condition that succeeds while the robot's participant has UseAuto enabled and
 * fails otherwise, checked again on every update.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescription("Checks to see if robot's team is on Autoplay (automatic primary skill use)")]
    [TaskCategory("Robot")]
    public class AutoPlayOn : RobotConditional
    {
        public override TaskStatus OnUpdate()
        {
            if (Participant.UseAuto)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
