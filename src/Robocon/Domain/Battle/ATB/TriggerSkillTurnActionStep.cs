/*
 * Plays one use of a skill as a turn step. Execute turns the caster's body toward the primary
 * target, falling back to the transform's rotation when LookAt fails. It then asks the skill
 * service to trigger the skill and yields null until the service's completion callback fires.
 * Finally the body is set to the transform's rotation. Hashing uses the skill, transform and
 * primary target, and leaves the target list out.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public partial class TriggerSkillTurnActionStep : ITurnActionStep
    {
        public readonly ISkill skill;
        public readonly ParticipantRef primaryTarget;
        public readonly CellPatternTransform transform;
        public readonly IEnumerable<ParticipantRef> targets;

        public TriggerSkillTurnActionStep(
            ISkill skill,
            ParticipantRef primaryTarget,
            CellPatternTransform transform,
            IEnumerable<ParticipantRef> targets)
        {
            // Skill, primary target and target list must all be given. The transform is a value
            // and is taken as is.
            if (skill == null)
            {
                throw new System.ArgumentNullException("skill");
            }
            if (primaryTarget == ParticipantRef.Null)
            {
                throw new System.ArgumentNullException("primaryTarget");
            }
            if (targets == null)
            {
                throw new System.ArgumentNullException("targets");
            }
            this.skill = skill;
            this.primaryTarget = primaryTarget;
            this.transform = transform;
            // The target sequence is stored as given, so ToString enumerates it again on each
            // call.
            this.targets = targets;
        }

        public IEnumerator Execute(IBattleSimulation simulation)
        {
            var source = simulation.GetParticipant(this.skill.Participant);
            var body = source.GetComponent<IBodyComponent>();
            if (body != null)
            {
                if (!body.LookAt(simulation.GetParticipant(this.primaryTarget)))
                {
                    // The rotation is used as degrees about the vertical axis, as Quaternion.Euler
                    // takes its y argument.
                    body.Rotation = Quaternion.Euler(0, this.transform.rotation, 0);
                }
            }

            bool done = false;
            simulation.SkillService.TriggerSkill(this.skill, this.primaryTarget, this.transform, this.targets, () => done = true);
            while (!done)
            {
                yield return null;
            }

            // After the skill finishes, the body always ends on the transform's rotation, even if
            // LookAt succeeded earlier.
            if (body != null)
            {
                body.Rotation = Quaternion.Euler(0, this.transform.rotation, 0);
            }
        }

        public override int GetHashCode()
        {
            return this.skill.GetHashCode() ^
                this.transform.GetHashCode() ^
                this.primaryTarget.GetHashCode();
        }

        public override bool Equals(object other)
        {
            var typed = other as TriggerSkillTurnActionStep;
            if (typed == null)
            {
                return false;
            }
            return Equals(typed);
        }

        /// <summary>
        /// Forwards to the typed Equals overload, in TriggerSkillTurnActionStep.Equality.cs.
        /// </summary>
        public bool Equals(ITurnActionStep other)
        {
            var typed = other as TriggerSkillTurnActionStep;
            if (typed == null)
            {
                return false;
            }
            return Equals(typed);
        }

        public override string ToString()
        {
            // Targets are joined with commas, and an empty target list prints nothing after
            // "targets:".
            return string.Format("{0} TriggerSkill {1} on {2} at {3}, targets: {4}",
                skill.Participant, skill, primaryTarget, transform,
                string.Join(",", targets.Select(s => s.ToString()).ToArray()));
        }
    }
}
