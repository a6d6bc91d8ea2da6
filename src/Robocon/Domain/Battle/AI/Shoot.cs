/*
 * Fires the robot's ranged skill at a target in OnStart and waits for the skill's completion
 * callback. OnUpdate fails at once if the skill was refused, or after 10 seconds. On completion it
 * notifies the target of a ranged attack and succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Fires the ranged weapon")]
    public class Shoot : RobotAction
    {
        [TooltipAttribute("Robot being targeted.")]
        public SharedRobot attackTarget;

        private bool running;
        private bool done;
        private float timeout;
        private ILocomotionComponent _locomotion;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override void OnStart()
        {
            done = false;
            BattleParticipant[] targets = new[] { attackTarget.Value };

            // Whether the locomotion component reports movement is passed to the skill's target
            // argument.
            bool usingLegs = _locomotion.IsMoving();

            // running keeps the skill call's result, so a refused trigger fails on the first
            // update.
            running = Participant.TryTriggerSkill(Participant.rangedSkill, null, targets, () =>
            {
                done = true;
            },target: usingLegs);

            timeout = 10f;
        }

        public override TaskStatus OnUpdate()
        {
            timeout -= Time.deltaTime;

            if (!running)
            {
                return TaskStatus.Failure;
            }

            if (done)
            {
                attackTarget.Value.NotifyOfAttack(SkillRangeType.Ranged);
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
            this.attackTarget = null;

        }

    }
}
