/*
 * Tells the robot's locomotion component to stop on every update and succeeds immediately, without
 * waiting for the robot to come to rest.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescription("Aborts robot movement.")]
    [TaskCategory("Robot")]
    public class Stop : RobotAction
    {
        private ILocomotionComponent _locomotion;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            _locomotion.Stop();

            return TaskStatus.Success;
        }
    }
}
