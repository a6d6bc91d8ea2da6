/*
 * Behavior tree action that triggers a skill for the robot, first dashing it beside an attack
 * target when the skill's primary phase is melee. For melee skills, OnStart finds a landing point
 * just short of the target and snaps it to the navmesh. It also requires a clear navmesh line and
 * enough dash reach, and leaves running false if any check fails. The dashed flag then goes to
 * TryTriggerSkill, whose result becomes running and whose callback sets done. OnUpdate reports
 * Running until that callback fires, and Failure if the skill never started or completed after the
 * ten-second timeout.
 */
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Executes a Skill, using a dash attack")]
    public class TriggerSkillDash : RobotAction
    {
        [Tooltip("Skill to trigger")]
        public SharedSkill skill;
        [Tooltip("Targets for the skill's Pre phase")]
        public SharedParticipantList skillPrePhaseTargets;
        [Tooltip("Targets for the skill's Primary phase")]
        public SharedParticipantList skillMainPhaseTargets;
        [Tooltip("Robot to dash to (not necessarily target of skill!)")]
        public SharedRobot attackTarget;

        private System.Exception error;

        #region Task methods

        /** Completion of coroutine execution vs. behaviortree interruption */
        private bool done;

        private bool leapDone;

        /** Timeout failsafe */
        private float timeout;

        private bool running;

        #endregion Task methods

        #region Crap

        private ILocomotionComponent _locomotion;
        private IBodyComponent _body;
        private IBodyComponent _targetBody;

        #endregion Crap

        /// <summary>
        /// Components are cached once here, while the target's body is looked up on each start
        /// because the target can change between runs.
        /// </summary>
        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override void OnStart()
        {
            done = false;
            leapDone = true;
            // Stays false for non-melee skills, so TryTriggerSkill is told no dash happened.
            bool dashed = false;

            // Too far away to dash?
            if (skill.Value.model.primaryPhase.rangeType == SkillRangeType.Melee)
            {
                // A cleared target fails the task, as Aim does.
                if (attackTarget.Value == null)
                {
                    running = false;
                    return;
                }
                _targetBody = attackTarget.Value.GetComponent<IBodyComponent>();
                // Pulls the landing point back along the robot's facing by both radii so the
                // bodies just touch; e.g. radii 0.5 and 0.4 put it 0.9 units short of the target's
                // origin.
                Vector3 adjustment = _body.Forward * (_targetBody.Radius + _body.Radius);
                Vector3 targetPosition = _targetBody.Origin - adjustment;
                NavMeshHit hit;
                // Sample a position to avoid showing up inside/under the mesh
                if (!NavMesh.SamplePosition(
                    targetPosition,
                    out hit,
                    0.5f,
                    _locomotion.NavMeshMask))
                {
                    // No navmesh point lies within 0.5 units of the landing point.
                    running = false;
                    return;
                }
                targetPosition = hit.position;
                NavMeshHit raycastHit;
                // NavMesh.Raycast returns true when a navmesh edge lies between the robot and the
                // landing point, so true means the straight dash is blocked.
                bool raycastFailed = NavMesh.Raycast(
                                       _body.Origin,
                                       targetPosition,
                                       out raycastHit,
                                       _locomotion.NavMeshMask);
                // Raycast failed ? is disappointing. Only occurs when obstacles block the path
                if (raycastFailed)
                {
                    running = false;
                    return;
                }
                // Reach is dash distance plus melee range scaled by the range modifier, squared to
                // compare with sqrMagnitude; e.g. 3 + 1 × 1.5 = 4.5, squared 20.25, so a point 5
                // units away (25) fails.
                float dashDistance = Participant.stats.MeleeAttack.DashDistance + Participant.stats.MeleeAttack.Range * Participant.stats.AttackModifier.Range;
                dashDistance *= dashDistance;
                if ((targetPosition - _body.Origin).sqrMagnitude > dashDistance)
                {
                    running = false;
                    return;
                }

                leapDone = false;
                _locomotion.StartDash(targetPosition, () => leapDone = true);
                dashed = true;
            }

            running = Participant.TryTriggerSkill(
                                  skill.Value,
                                  skillPrePhaseTargets.Value,
                                  skillMainPhaseTargets.Value,
                                  () => done = true,
                                  false,
                                  dashed
                              );
            // Reset on each start and counted down in OnUpdate; it is only checked once done is
            // set.
            timeout = 10f;
        }

        public override TaskStatus OnUpdate()
        {
            // Kind of bad design to have *this* keep track of time for the skill
            timeout -= Time.deltaTime;

            if (!running)
            {
                // Trigger skill probably should have thrown exception
                return TaskStatus.Failure;
            }
            if (!done)
            {
                return TaskStatus.Running;
            }
            if (error != null)
            {
                return TaskStatus.Failure;
            }
            // NB: Execution coroutines pile up in highly controlled situations...
            // If server execution track gets left behind this triggers
            if (timeout < 0)
            {
                // Completion arrived, but more than ten seconds after the start.
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
        }
    }
}
