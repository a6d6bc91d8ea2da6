/*
 * Fires a participant's pilot skills on battle start (passive), turn begin and end, death, and
 * before and after any attack resolved by the simulation's skill service. Setup groups the
 * participant's pilot skills by activation type, OnStartExecution subscribes to the skill
 * service's pre and post events, OnStopExecution removes those handlers, and Teardown clears the
 * state. Every event funnels into TriggerActivatedSkills, which drops skills the skill service
 * cannot trigger, skips enemy-targeted skills aimed at the own effective team, picks a preferred
 * target and calls TriggerSkill. TriggerSkill validates targets, rolls the skill's probability and
 * hands the skill to the skill service. A counting callback sized to the selected skills is ticked
 * here for each skipped or failed skill and passed to the skill service for each successful one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    ///  Applied to a participant to trigger pilot skill activation (not including pilot-applied status effect owned by
    ///   the pilot component).
    /// </summary>
    public class ATBPilotComponent : BattleParticipantComponentBase, IInspectable
    {
        /// <summary>
        /// Set in Setup and cleared in Teardown; every other member dereferences these, so the
        /// component only works between those two calls.
        /// </summary>
        private IBattleParticipant _participant;
        private ParticipantRef _self;
        /// <summary>
        /// Built once in Setup, so skills added to the participant later are not seen; an
        /// activation type with no skills has no key at all.
        /// </summary>
        private Dictionary<SkillActivationType, List<IPilotSkill>> _pilotSkills;

        /// <summary>
        ///  If verbose debug mode is enabled. 
        /// </summary>
        public bool isVerbose = true;

        /// <summary>
        /// Resolved through the participant on every access, so it throws a NullReferenceException
        /// once Teardown has cleared _participant.
        /// </summary>
        private IBattleSimulation Simulation
        {
            get { return _participant.Simulation; }
        }

        public override int Priority
        {
            get { return 1; }
        }

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
            _self = _participant.GetRef();

            // GroupBy keeps the order of PilotSkills inside each list, and that is the order in
            // which skills of one activation type are triggered.
            _pilotSkills = _participant.PilotSkills.GroupBy(s => s.ActivationType)
                .ToDictionary(g => g.Key, g => g.ToList());
        }

        public override void Teardown()
        {
            _participant = null;
            _self = ParticipantRef.Null;
            _pilotSkills = null;
        }

        /// <summary>
        ///  Triggers skills that have been activated upon battle begin.
        /// </summary>
        public override void OnStartExecution()
        {
            // These handlers must be removed in OnStopExecution; starting twice without stopping
            // would run every attack reaction twice.
            Simulation.SkillService.PreSkillTriggered += HandlePreSkillTriggered;
            Simulation.SkillService.PostSkillTriggered += HandlePostSkillTriggered;
          
            // Passive skills have this participant as source and no destination, so only
            // self-targeted ones get a preferred target.
            TriggerActivatedSkills(SkillActivationType.Passive, _self);
        }

        /// <summary>
        ///  Stop listening to triggered skill events.
        /// </summary>
        public override void OnStopExecution()
        {
            Simulation.SkillService.PreSkillTriggered -= HandlePreSkillTriggered;
            Simulation.SkillService.PostSkillTriggered -= HandlePostSkillTriggered;
        }

        /// <summary>
        ///  Triggers skills that are activated upon turn start.
        /// </summary>
        public override void OnTurnBegan()
        {
            TriggerActivatedSkills(SkillActivationType.TurnBegan, _self);
        }

        /// <summary>
        ///  Triggers skills that are activated upon turn end.
        /// </summary>
        public override void OnTurnEnded()
        {
            TriggerActivatedSkills(SkillActivationType.TurnEnded, _self);
        }

        /// <summary>
        ///  Triggers skills that are activated upon death.
        /// </summary>
        /// <param name="callback">Callback functtion when the death callback is done processing.</param>
        public override void OnDeath(Action callback)
        {
            // The callback is forwarded so it runs at once when no death skill can trigger, and
            // otherwise through the counting callback.
            TriggerActivatedSkills(SkillActivationType.Death, _self, callback);
        }
        
        /// <summary>
        /// Only the source participant's own AttackSkill counts as an attack; a skill aimed at its
        /// own user, or one whose user is no longer found in the simulation, is ignored.
        /// </summary>
        private bool CheckIsValidAttack(ISkill skill, ParticipantRef target)
        {
            if (skill.Participant == target) return false;

            var source = skill.Participant;
            var participant = Simulation.GetParticipant(source);
            if (participant == null || skill != participant.AttackSkill) return false;

            return true;
        }

        /// <summary>
        /// Each component sees every attack in the battle, so the attack is classified twice
        /// relative to _self, once by target and once by source. Example: self attacks enemy E, so
        /// TargetPreAttacked fires with (self, E) and then PreAttacking with (self, E).
        /// </summary>
        private void HandlePreSkillTriggered(ISkill skill, ParticipantRef target)
        {
            if (!CheckIsValidAttack(skill, target)) return;

            var source = skill.Participant;
            if (target == _self)
            {
                TriggerActivatedSkills(SkillActivationType.PreAttacked, source, _self);
            }
            else
            {
                TriggerActivatedSkills(SkillActivationType.TargetPreAttacked, source, target);
            }

            if (source == _self)
            {
                TriggerActivatedSkills(SkillActivationType.PreAttacking, _self, target);
            }
            else
            {
                TriggerActivatedSkills(SkillActivationType.TargetPreAttacking, source, target);
            }

        }

        /// <summary>
        /// Mirrors HandlePreSkillTriggered with the post activation types, in the same
        /// target-then-source order.
        /// </summary>
        private void HandlePostSkillTriggered(ISkill skill, ParticipantRef target)
        {
            if (!CheckIsValidAttack(skill, target)) return;

            var source = skill.Participant;
            if (target == _self)
            {
                TriggerActivatedSkills(SkillActivationType.PostAttacked, source, _self);
            }
            else
            {
                TriggerActivatedSkills(SkillActivationType.TargetPostAttacked, source, target);

            }

            if (source == _self)
            {
                TriggerActivatedSkills(SkillActivationType.PostAttacking, _self, target);
            }
            else
            {
                TriggerActivatedSkills(SkillActivationType.TargetPostAttacking, source, target);
            }

        }
        
        private void TriggerActivatedSkills(SkillActivationType activationType, ParticipantRef source, Action callback = null)
        {
            // Pass the skill with null preferredTarget, target fill in by skill
            TriggerActivatedSkills(activationType, source, ParticipantRef.Null, callback);
        }

        /// <summary>
        /// ToArray fixes the skill count before the counting callback is built and evaluates
        /// CanTrigger exactly once per skill.
        /// </summary>
        private void TriggerActivatedSkills(SkillActivationType activationType, ParticipantRef source, ParticipantRef destination, Action callback = null)
        {
            var skillsToTrigger = GetActivatedSkills(activationType)
                .ToArray();

            // If no skills activated, execute callback immediately
            if (skillsToTrigger.Length < 1)
            {
                if (callback != null)
                    callback();
                
                return;
            }
            
            // Otherwise create composite callback counting the number of skill to complete
            var completeCallback = CallbackHelper.CreateIncrementalCallback(skillsToTrigger.Length, callback);
            // Effective team of this participant, compared with the other party's team so
            // enemy-targeted reactions are not aimed at someone on the same effective team.
            var spellboundTeamId = SkillEffectChecker.GetEffectiveTeamID(_participant);
            foreach (var skill in skillsToTrigger)
            {
                // filter out combat only skills when not in combat
                switch (skill.ActivationType)
                {
                    case SkillActivationType.PreAttacking:
                    case SkillActivationType.PostAttacking:
                        // Example: an enemy-targeted PreAttacking skill when this participant
                        // attacks a member of its own effective team is skipped, and the counter
                        // is still ticked so it reaches the full count.
                        if (skill.TargetType == SkillTargetType.Enemy && spellboundTeamId == destination.teamId)
                        {
                            if (completeCallback != null) completeCallback();
                            continue;
                        }
                        break;
                    case SkillActivationType.PreAttacked:
                    case SkillActivationType.PostAttacked:
                        if (skill.TargetType == SkillTargetType.Enemy && spellboundTeamId == source.teamId)
                        {
                            if (completeCallback != null) completeCallback();
                            continue;
                        }
                        break;
                    case SkillActivationType.TargetPreAttacking:
                    case SkillActivationType.TargetPostAttacking:
                        // The Target*Attacking reactions are dropped when attacker and victim
                        // share a team, compared by the refs' own team ids rather than the
                        // effective team.
                        if (source.teamId == destination.teamId)
                        {
                            if (completeCallback != null) completeCallback();
                            continue;
                        }
                        break;
                }
                
                var preferedTarget = GetPreferedTarget(skill, source, destination);
                // If the trigger fails (invalid target, no targets or failed roll), SkillService
                // is never called, so the counter is ticked here for that skill.
                var result = TriggerSkill(skill, preferedTarget, completeCallback);
                if (result != TriggerResult.Success && completeCallback != null)
                    completeCallback();
            }
        }

        /// <summary>
        /// A missing key yields an empty sequence; the CanTrigger filter is lazy and only runs when
        /// the caller materialises it.
        /// </summary>
        private IEnumerable<IPilotSkill> GetActivatedSkills(SkillActivationType activationType)
        {
            List<IPilotSkill> skills;
            if (!_pilotSkills.TryGetValue(activationType, out skills)) return Enumerable.Empty<IPilotSkill>();

            return skills.Where(Simulation.SkillService.CanTrigger);
        }

        /// <summary>
        /// Returns null when the skill should pick its own targets. Self-targeted skills always get
        /// _self; Pre/PostAttacking enemy skills get the attacked participant and Pre/PostAttacked
        /// enemy skills get the attacker; the TargetPre/PostAttacked cases return the destination
        /// and the TargetPre/PostAttacking cases return the source, whatever the target type.
        /// </summary>
        private ParticipantRef? GetPreferedTarget(IPilotSkill skill, ParticipantRef source, ParticipantRef destination)
        {
            if (skill.TargetType == SkillTargetType.Self) return _self;

            switch (skill.ActivationType)
            {
                case SkillActivationType.PreAttacking:
                case SkillActivationType.PostAttacking:
                    if (skill.TargetType == SkillTargetType.Enemy) return destination;
                    break;

                case SkillActivationType.TargetPreAttacked:
                case SkillActivationType.TargetPostAttacked:
                    return destination;

                case SkillActivationType.PreAttacked:
                case SkillActivationType.PostAttacked:
                    if (skill.TargetType == SkillTargetType.Enemy) return source;
                    break;

                case SkillActivationType.TargetPreAttacking:
                case SkillActivationType.TargetPostAttacking:
                    return source;
            }

            return null;
        }

        /// <summary>
        /// Only Success means the skill service received the callback; every other result leaves
        /// the tick to the caller.
        /// </summary>
        private enum TriggerResult { Success, InvalidPreferedTarget, NoTarget, ProbabilityFailed }
        private TriggerResult TriggerSkill(IPilotSkill skill, ParticipantRef? preferedTarget, Action callback = null)
        {
            var self = Simulation.Grid.GetCell(_self);

            // Target checks and target gathering are anchored on this participant's own grid cell.
            var patternTransform = new CellPatternTransform(self);

            // An invalid preferred target ends the trigger; there is no fallback to letting the
            // skill choose.
            if (preferedTarget.HasValue && !skill.CheckIsValidTarget(_participant.Simulation, preferedTarget.Value, patternTransform))
            {
                return TriggerResult.InvalidPreferedTarget;
            }

            // Without a preference, ParticipantRef.Null is passed and GetTargets decides the
            // targets.
            var target = preferedTarget ?? ParticipantRef.Null;
            var targets = skill.GetTargets(Simulation, target, patternTransform);
            if (!targets.Any()) return TriggerResult.NoTarget;

            // The roll happens only after targets were found; with no Random the roll is skipped
            // and the skill always fires. Example: probability 0.3 and a roll of 0.5 gives
            // ProbabilityFailed.
            if (Simulation.Random != null && Simulation.Random.NextDouble() > skill.GetNextProbability()) return TriggerResult.ProbabilityFailed;

            Simulation.SkillService.TriggerSkill(skill, target, patternTransform, targets, callback);
            return TriggerResult.Success;
        }
    }
}
