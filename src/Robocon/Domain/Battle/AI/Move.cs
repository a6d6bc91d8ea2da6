/*
 * Drives the robot toward a target position by calling the locomotion MoveTo on every update. It
 * succeeds when MoveTo reports arrival or, with singleStep, after a single call.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescription("Moves to a spot and returns success when it gets there.")]
    [TaskCategory("Robot")]
    public class Move : RobotAction
    {
        [TooltipAttribute("Place to move to")]
        public SharedVector3 targetPosition;
        [TooltipAttribute("Return immediately, instead of waiting for entire move to complete before returning")]
        public bool singleStep;

        private ILocomotionComponent _locomotion;


        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            Debug.DrawLine(targetPosition.Value, targetPosition.Value + Vector3.up * 10, Color.green);
            // Stays Failure when the robot has no locomotion component.
            TaskStatus status = TaskStatus.Failure;
            if (_locomotion != null)
            {
                bool arrived = _locomotion.MoveTo(targetPosition.Value, 0f, 0.01f);
                // With singleStep the task succeeds after issuing one move, leaving the robot
                // moving while the tree goes on. Without it the task keeps running and re-issues
                // the move each tick until arrival.
                if (arrived || singleStep)
                {
                    status = TaskStatus.Success;
                }
                else
                {
                    status = TaskStatus.Running;
                }
            }
            return status;
        }

        public override void OnReset()
        {
            this.targetPosition = null;

        }
    }
}
