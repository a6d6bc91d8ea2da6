/*
 * Moves the robot sideways to a dodge location supplied by the locomotion component. OnStart
 * rejects locations that are off the navmesh, then starts a left or right dodge whose completion
 * callback sets done. OnUpdate turns running, done and a 10 second timeout into Failure, Success
 * or Running.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescriptionAttribute("Dodge either left or right")]
    [TaskCategory("Robot")]
    public class Dodge : RobotAction
    {
        [TooltipAttribute("Direction to preform the dodge")]
        public DodgeDirection direction;
        public enum DodgeDirection { Right, Left };

        private ILocomotionComponent _locomotion;

        private bool running;
        private bool done;
        private float timeout;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override void OnStart()
        {
            bool isLeft = direction == DodgeDirection.Left;

            Vector3 location = _locomotion.GetDodgeLocation(isLeft);

            NavMeshHit hit;
            // Samples within 4 units and compares only the horizontal position: if the nearest
            // navmesh point differs from the dodge location, the dodge is refused. If nothing lies
            // within 4 units, the check is skipped and the dodge still starts.
            if (NavMesh.SamplePosition(location, out hit, 4.0f, _locomotion.NavMeshMask))
            {
                Vector3 adjustedLocation = hit.position;
                adjustedLocation.y = location.y;
                if (location != adjustedLocation)
                {
                    running = false;
                    return;
                }
            }


            done = false;
            running = true;
            timeout = 10f;

            if (direction == DodgeDirection.Left)
            {
                _locomotion.StartDodgeLeft(location, () =>
                {
                    done = true;
                });
            }
            else if (direction == DodgeDirection.Right)
            {
                _locomotion.StartDodgeRight(location, () =>
                {
                    done = true;
                });
            }

        }

        public override TaskStatus OnUpdate()
        {
            timeout -= Time.deltaTime;

            // A refused dodge fails on the first update, before done or the timeout are looked at.
            if (!running)
            {
                return TaskStatus.Failure;
            }

            if (done)
            {
                return TaskStatus.Success;
            }

            if (timeout < 0.0)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Running;
        }

        public override void OnReset()
        {

        }

    }
}
