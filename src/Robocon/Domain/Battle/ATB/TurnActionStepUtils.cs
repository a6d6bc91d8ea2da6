/*
 * Queries on a turn step that look through nested sequences. GetActionSteps walks sequences
 * depth-first, and GetActionStep takes its first match. GetActionCell and GetActionTarget use them
 * to find where an action happens and whom it targets.
 */
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public static class TurnActionStepUtils
    {
        public static T GetActionStep<T>(this ITurnActionStep step) where T : class, ITurnActionStep
        {
            return GetActionSteps<T>(step).FirstOrDefault();
        }

        public static IEnumerable<T> GetActionSteps<T>(this ITurnActionStep step) where T : class, ITurnActionStep
        {
            // A step of the requested type is returned as it is, without looking inside it. A step
            // that is neither a match nor a sequence yields nothing.
            var typed = step as T;
            if (typed != null)
            {
                yield return typed;
                yield break;
            }
            var sequence = step as TurnActionSequenceStep;
            if (sequence != null)
            {
                foreach (ITurnActionStep s in sequence.Steps)
                {
                    foreach (T p in GetActionSteps<T>(s))
                    {
                        yield return p;
                    }
                }
            }
        }

        /// <summary>
        /// Checks in a fixed order: a skill action's translation, a wait action's last path cell,
        /// then the first skill step and the first path step found inside. Throws
        /// InvalidOperationException when none of these applies.
        /// </summary>
        public static CellCoordinates GetActionCell(this ITurnActionStep action)
        {
            TriggerSkillTurnAction triggerAction = action as TriggerSkillTurnAction;
            if (triggerAction != null)
            {
                return (triggerAction.Transform).translation;
            }
            var waitAction = action as WaitTurnAction;
            if (waitAction != null)
            {
                return waitAction.Path.cells.Last();
            }
            var typedSkill = GetActionStep<TriggerSkillTurnActionStep>(action);
            if (typedSkill != null)
            {
                return typedSkill.transform.translation;
            }
            var typedMove = GetActionStep<FollowPathTurnActionStep>(action);
            if (typedMove != null)
            {
                return typedMove.path.cells.Last();
            }
            throw new System.InvalidOperationException();
        }

        public static ParticipantRef GetActionTarget(this ITurnActionStep step)
        {
            var typed = step as TriggerSkillTurnAction;
            if (typed != null)
            {
                return typed.PrimaryTarget;
            }
            var typedSkill = GetActionStep<TriggerSkillTurnActionStep>(step);
            if (typedSkill != null)
            {
                return typedSkill.primaryTarget;
            }
            // No skill action or skill step was found, so there is no target.
            return ParticipantRef.Null;
        }
    }
}
