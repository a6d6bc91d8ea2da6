/*
 * Stands in for the skill service inside a projected battle simulation, so a skill's outcome can
 * be estimated there. TriggerSkill adds the skill's effect archetypes straight to each target's
 * effect manager, may then add the primary target's attack-skill effects onto the source as a
 * counter attack, and finally runs the callback. CanTrigger defers to the base service, while the
 * events and CancelAll throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI.Internal
{
    /// <summary>
    /// A projection of a skill service. The projection closely represents skill activated on each participant.
    /// </summary>
    public class SkillServiceProjection : ISkillService
    {
        /// <summary>
        /// Simulation whose participants and grid TriggerSkill reads and changes; Dispose sets it
        /// to null.
        /// </summary>
        private IBattleSimulation _simulation;
        /// <summary>
        /// Used only to answer CanTrigger.
        /// </summary>
        private ISkillService _baseService;

        /// <summary>
        /// Constructs new isntance of <see cref="SkillServiceProjection"/>.
        /// </summary>
        /// <param name="simulation"></param>
        /// <param name="baseService"></param>
        public SkillServiceProjection(IBattleSimulation simulation, ISkillService baseService)
        {
            if (simulation == null)
            {
                throw new ArgumentNullException("simulation");
            }
            if (baseService == null)
            {
                throw new ArgumentNullException("baseService");
            }

            _simulation = simulation;
            _baseService = baseService;
        }

        /// <summary>
        /// Subscribing or unsubscribing to any of these events throws, so code running against a
        /// projection cannot listen for skill lifecycle events.
        /// </summary>
        event Action<ISkill, IEnumerable<IBattleParticipant>> ISkillService.SkillBegan { add { throw new InvalidOperationException(); }  remove { throw new InvalidOperationException(); } }
        event Action<ISkill, IEnumerable<IBattleParticipant>> ISkillService.SkillEnded { add { throw new InvalidOperationException(); } remove { throw new InvalidOperationException(); } }

        event Action<ISkill, ParticipantRef> ISkillService.PreSkillTriggered { add { throw new InvalidOperationException(); } remove { throw new InvalidOperationException(); } }
        event Action<ISkill, ParticipantRef> ISkillService.PostSkillTriggered { add { throw new InvalidOperationException(); } remove { throw new InvalidOperationException(); } }

        void ISkillService.CancelAll()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Trigger the skill.
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="primaryTarget"></param>
        /// <param name="transform"></param>
        /// <param name="targets"></param>
        /// <param name="callback"></param>
        public void TriggerSkill(ISkill skill, ParticipantRef primaryTarget, CellPatternTransform transform, IEnumerable<ParticipantRef> targets, Action callback = null)
        {
            IBattleParticipant source = _simulation.GetParticipant(skill.Participant);

            // Apply effects on all targets.
            foreach (ParticipantRef targetRef in targets)
            {
                IBattleParticipant target = _simulation.GetParticipant(targetRef);
                // Targets missing from this simulation, or lacking an ISkillEffectManager, are
                // skipped without error.
                if (target == null)
                {
                    continue;
                }

                ISkillEffectManager effectManager = target.GetComponent<ISkillEffectManager>();
                if (effectManager == null)
                {
                    continue;
                }
                
                IEnumerable<ISkillEffect> effects = skill.SkillEffectArchetypes;
                var HitInfo = new HitInfo(UnityEngine.Vector3.zero);
                effectManager.AddRange(source, effects, HitInfo);
            }

            // Apply counter attack, but limited to the primary target only.
            IBattleParticipant primaryTargetParticipant = _simulation.GetParticipant(primaryTarget);
            // The counter uses the primary target's AttackSkill: its Range limits reach and its
            // effect archetypes are what the source receives.
            ISkill primaryTargetPrimarySkill = primaryTargetParticipant.AttackSkill;
            CellCoordinates primaryTargetCoordinates = _simulation.Grid.GetCell(primaryTarget);
            CellCoordinates sourceCoordinates = _simulation.Grid.GetCell(skill.Participant);
            int distance = primaryTargetCoordinates.GetDistanceTo(sourceCoordinates);
            int primaryTargetTeamId = SkillEffectChecker.GetEffectiveTeamID(primaryTarget, _simulation);
            // Foe status compares the primary target's effective team id in this simulation with
            // the source's TeamID.
            bool isFoe = primaryTargetTeamId != source.TeamID;
            bool isStunned = SkillEffectChecker.IsStunned(primaryTarget, _simulation);
            // All six conditions must hold: target alive, on another team, not stunned, skill
            // counterable, source within attack range, and the damage calculator agrees; a
            // distance of 2 against Range 1 gives no counter. These checks run after the loop
            // above added the skill's effects.
            if (!primaryTargetParticipant.IsDead && isFoe && !isStunned && skill.IsCounterable && distance <= primaryTargetPrimarySkill.Range && _simulation.DamageCalculator.DetermineCounterAttack(primaryTargetParticipant, source))
            {
                ISkillEffectManager effectManager = source.GetComponent<ISkillEffectManager>();
                if (effectManager != null)
                {
                    IEnumerable<ISkillEffect> effects = primaryTargetPrimarySkill.SkillEffectArchetypes;
                    var HitInfo = new HitInfo(UnityEngine.Vector3.zero);

                    // The primary target is passed as the effect source, so the source is affected
                    // as if hit by it.
                    effectManager.AddRange(primaryTargetParticipant, effects, HitInfo);
                }
            }

            // The callback runs synchronously before TriggerSkill returns.
            if (callback != null)
            {
                callback();
            }
        }

        public bool CanTrigger(ISkill skill)
        {
            return _baseService.CanTrigger(skill);
        }

        /// <summary>
        /// After this both references are null and the instance cannot trigger skills again.
        /// </summary>
        public void Dispose()
        {
            _simulation = null;
            _baseService = null;
        }
    }
}
