/*
 * Triggers the robot's melee skill at a target, optionally dashing to it first. OnStart validates
 * and starts the dash, then triggers the skill; the dash callback sets leapDone and the skill
 * callback sets done. OnUpdate succeeds and notifies the target once both are set, fails if either
 * step was refused or after 10 seconds, and returns Running otherwise.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Executes a Melee Attack")]
    public class MeleeAttack : RobotAction
    {
        [TooltipAttribute("Robot being targeted.")]
        public SharedRobot attackTarget;
        public bool dash;

        private bool running;
        private bool done;
        private bool leapDone;
        private float timeout;
        private ILocomotionComponent _locomotion;
        private IBodyComponent _body;
        private IBodyComponent _targetBody;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override void OnStart()
        {
            running = false;
            done = false;
            // Starts true so that without a dash only the skill callback is awaited; a dash clears
            // it until its callback fires.
            leapDone = true;
            BattleParticipant[] targets = new[] { attackTarget.Value };

            if (dash)
            {
                // A cleared target fails the task, as Aim does.
                if (attackTarget.Value == null)
                {
                    running = false;
                    return;
                }
                _targetBody = attackTarget.Value.GetComponent<IBodyComponent>();
                // The stop point is the target's origin pulled back along this robot's facing by
                // both radii, so the bodies touch.
                Vector3 releativeEnemyPosition = _body.Forward * (_targetBody.Radius + _body.Radius);
                Vector3 enemyPosition = _targetBody.Origin - releativeEnemyPosition;

                NavMeshHit enemyHit;
                // The stop point must have navmesh within 0.5 units, and then the straight navmesh
                // line to it must be unobstructed.
                if (!NavMesh.SamplePosition(enemyPosition, out enemyHit, 0.5f, _locomotion.NavMeshMask))
                {
                    running = false;
                    return;
                }

                enemyPosition = enemyHit.position;


                NavMeshHit hit;
                bool isBlocked = NavMesh.Raycast(_body.Origin, enemyPosition, out hit, _locomotion.NavMeshMask);
                if (isBlocked)
                {
                    running = false;
                    return;
                }

                // Reach is dash distance plus melee range scaled by the range modifier, squared
                // for the sqrMagnitude test. Dash 3, range 1 and modifier 2 give 5, so the limit
                // is 25, and a point 6 units away (36) fails.
                var distance = Participant.stats.MeleeAttack.DashDistance + Participant.stats.MeleeAttack.Range * Participant.stats.AttackModifier.Range;
                distance *= distance;
                if ((enemyPosition - _body.Origin).sqrMagnitude > distance)
                {
                    running = false;
                    return;
                }
                //Position is good
                leapDone = false;
                _locomotion.StartDash(enemyPosition, () =>
                {
                    leapDone = true;
                });
                
            }

            // The skill is triggered right after the dash starts, not after it ends, and the dash
            // flag is passed through to it.
            running = Participant.TryTriggerSkill(Participant.meleeSkill, null, targets, () =>
            {
                done = true;
            },dash: dash);
            
            timeout = 10f;

        }

        public override TaskStatus OnUpdate()
        {
            timeout -= Time.deltaTime;

            if (!running)
            {
                return TaskStatus.Failure;
            }

            if (done && leapDone)
            {
                attackTarget.Value.NotifyOfAttack(SkillRangeType.Melee);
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
