/*
 * Behavior tree task that moves its robot away from a target point until it is at 90 percent of
 * the chosen attack range, scaled by the robot's range modifier. Stats are read again on every
 * tick, so a change to the modifier takes effect on the next update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescription("Backs away from the target position to the max range of their ranged attack")]
    [TaskCategory("Robot")]
    public class BackUp : RobotAction
    {
        public enum RangeCalculation
        {
            Ranged,
            Melee
        }

        [Tooltip("Place to aim at")]
        public SharedVector3 targetPosition;
        [Tooltip("Return immediately, instead of waiting for entire move to complete before returning")]
        public bool singleStep;
        [Tooltip("What source to use for the max distance for the check")]
        public RangeCalculation rangeCalculationSource;

        private ILocomotionComponent _locomotion;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            var status = TaskStatus.Failure;

            float maxDistance;
            switch (rangeCalculationSource)
            {
                case RangeCalculation.Melee:
                    // The modifier is a percentage: melee range 10 with modifier 150 gives 10 *
                    // 150 / 100 = 15 units.
                    maxDistance = Participant.stats.MeleeAttack.Range * Participant.stats.AttackModifier.Range / 100f;
                    break;
                case RangeCalculation.Ranged:
                    maxDistance = Participant.stats.RangedAttack.Range * Participant.stats.AttackModifier.Range / 100f;
                    break;
                default:
                    UnityEngine.Debug.LogError("Invalid enum for ranged calculation source");
                    return TaskStatus.Failure;
            }
            
            // Without a locomotion component the status stays Failure.
            if (_locomotion != null)
            {
                // Backs off only to 90 percent of the limit, so 15 units becomes 13.5.
                var targetDistance = maxDistance * 0.9f;

                var arrived = _locomotion.BackAway(targetPosition.Value, targetDistance);
                // In single-step mode one BackAway call decides the result, and not arriving is
                // Failure rather than Running.
                if (singleStep)
                {
                    status = arrived ? TaskStatus.Success : TaskStatus.Failure;
                }
                else if (arrived) {
                    status = TaskStatus.Success;
                } else {
                    status = TaskStatus.Running;
                }
            }

            return status;
        }

        /// <summary>
        /// Clears the shared target reference when the task is reset.
        /// </summary>
        public override void OnReset()
        {
            targetPosition = null;
        }
    }
}
