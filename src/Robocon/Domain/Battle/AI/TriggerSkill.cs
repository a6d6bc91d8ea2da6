using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Logger;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Behaviour-tree action that starts the skill once in OnStart and reports its outcome from
    /// OnUpdate.
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Executes a Skill")]
    public class TriggerSkill : RobotAction
    {
        [Tooltip("Skill to trigger")]
        public SharedSkill skill;
        [Tooltip("Targets for the skill's Pre phase")]
        public SharedParticipantList skillPrePhaseTargets;
        [Tooltip("Targets for the skill's Primary phase")]
        public SharedParticipantList skillMainPhaseTargets;

        #region Task methods

        /** Completion of coroutine execution vs. behaviortree interruption */
        private bool done;

        /** Timeout failsafe */
        private float timeout;

        private bool running;

        private System.Exception error;

        public override void OnStart()
        {
            // Cleared on each start so an exception from an earlier run does not fail this one.
            error = null;
            done = false;

            try
            {
                // The completion callback sets done, and OnUpdate keeps returning Running until it
                // fires.
                Participant.TriggerSkill(
                    skill.Value,
                    skillPrePhaseTargets.Value,
                    skillMainPhaseTargets.Value,
                    () => done = true,
                    false,
                    false
                );
                running = true;
                // Three-second budget counted down in OnUpdate. A skill that finishes after it
                // runs out reports Failure even though done is set.
                timeout = 3f;
            }
            catch (System.Exception exception)
            {
                // A throwing trigger is marked done with an error, so OnUpdate returns Failure on
                // the next tick.
                error = exception;
                done = true;
            }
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
            // NB: Coroutines pile up in highly controlled situations...
            // This should only happen if skill execution requests piled up , and then those requests
            // were declined
            if (timeout < 0)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
        }

        #endregion Task methods
    }
}
