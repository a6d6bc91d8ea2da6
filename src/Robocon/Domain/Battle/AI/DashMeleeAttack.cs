/*
 * Dashes the robot up against a target robot and then fires its melee skill at it. OnStart checks
 * that the contact point is within dash range and starts the dash. The dash callback sets
 * leapDone, the next OnUpdate clears it and triggers the skill once, and the skill callback sets
 * attackDone. OnUpdate returns Success after attackDone, and Failure for a missing or out-of-range
 * target, a refused skill or a 10 second timeout. Otherwise it returns Running.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescriptionAttribute("Dash Forward and execute a Melee Attack")]
    public class DashMeleeAttack : RobotAction
    {
        [TooltipAttribute("Robot being targeted.")]
        public SharedRobot attackTarget;
        private ILocomotionComponent _locomotion;
        private IBodyComponent _body;
        private IBodyComponent _targetBody;

        private bool running;
        private bool leapDone;
        private bool attackDone;
        private float timeout;

        public override void OnAwake()
        {
            // Needed first: Participant goes through the chip that the base OnAwake finds.
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override void OnStart()
        {
            leapDone = false;
            attackDone = false;
            if (attackTarget.Value == null)
            {
                running = false;
                return;
            }
            _targetBody = attackTarget.Value.GetComponent<IBodyComponent>();
            // The dash stops short of the target's origin by both radii, measured along this
            // robot's facing, so the two bodies end up touching rather than overlapping.
            Vector3 forward = _body.Forward * (_targetBody.Radius + _body.Radius);
            Vector3 position = _targetBody.Origin - forward;

            // Squaring DashDistance lets the check use sqrMagnitude without a square root; with
            // DashDistance 3 the limit is 9, so a stop point 4 units away (16) fails the task.
            var distance = Participant.stats.MeleeAttack.DashDistance * Participant.stats.MeleeAttack.DashDistance;
            if ((position - _body.Origin).sqrMagnitude > distance)
            {
                running = false;
                return;
            }

            leapDone = false;
            attackDone = false;
            timeout = 10f;

            running = true;
            _locomotion.StartDash(position, () =>
            {
                leapDone = true;
            });
        }

        public override TaskStatus OnUpdate()
        {
            timeout -= Time.deltaTime;

            // Checked before the timeout so an attack that finished in the same frame as the time
            // ran out still succeeds.
            if (attackDone)
            {
                return TaskStatus.Success;
            }
            
            if (timeout < 0.0)
            {
                return TaskStatus.Failure;
            }

            if (leapDone)
            {
                // Runs once after the leap; leapDone is cleared so TryTriggerSkill is called a
                // single time, and later frames wait for the callback to set attackDone.
                leapDone = false;
                var targets = new[] { attackTarget.Value };
                running = Participant.TryTriggerSkill(Participant.meleeSkill, null, targets, () =>
                {
                    attackDone = true;
                });

                return running ? TaskStatus.Running : TaskStatus.Failure;
            }

            if (!running)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Running;
        }

        public override void OnReset()
        {
            this.attackTarget = null;

        }

    }
}
