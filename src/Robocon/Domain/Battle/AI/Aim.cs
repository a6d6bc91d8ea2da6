/*
 * Behavior tree task that turns its robot toward the target robot's centre of mass and reports
 * Running until the locomotion component says the aim is done. It fails when the robot has no
 * locomotion component, no target is set, or the target has no body component.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Aims at a Robot and returns success when it is aimed.
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Aims at a Robot and returns success when it is aimed.")]
    public class Aim : RobotAction
    {
        [Tooltip("Robot to aim at")]
        public SharedRobot attackTarget;

        private ILocomotionComponent _locomotion;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            if (_locomotion == null)
            {
                return TaskStatus.Failure;
            }

            if (attackTarget == null || attackTarget.Value == null)
            {
                return TaskStatus.Failure;
            }

            var body = attackTarget.Value.GetComponent<IBodyComponent>();
            if (body == null)
            {
                return TaskStatus.Failure;
            }

            // AimAt is called again on every tick; Success needs a true result, otherwise the task
            // stays Running.
            return _locomotion.AimAt(body.CenterOfMass, 1f) ? TaskStatus.Success : TaskStatus.Running;
        }

        public override void OnReset()
        {
            attackTarget = null;
        }
    }
}
