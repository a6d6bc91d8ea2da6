/*
 * Works out, for a battle participant, which participants each skill phase should hit. Tick
 * refreshes the ally, visible-enemy and all-enemy lists from the battle's participant repository
 * and clears a per-skill cache. GetTargets then fills that cache on the first request for a skill
 * in that tick, so each skill's targets are computed at most once per tick. Selection depends on
 * the phase's range and target type, puts the preferred ally or enemy first, and filters enemies
 * by distance, stealth and a line-of-sight cast against the Obstacle layer. Setup must run before
 * Tick, and StartExecution before GetTargets can return true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using Debug = BridaFen.Diagnostics.Trace.Debug;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class RobotTargeting : IBattleParticipantComponent, ITargetingComponent
    {
        //======================================================================
        // Private Fields
        //======================================================================
        BattleParticipant _participant;
        /// <summary>
        /// Single-element array holding this participant, reused as the Self target set and as the
        /// exclusion set for ally lists that leave the caster out.
        /// </summary>
        BattleParticipant[] _self;
        /// <summary>
        /// Built once in Setup from the layer named Obstacle; only colliders on that layer block
        /// the line-of-sight test.
        /// </summary>
        LayerMask _obstacleLayerMask;
        IBodyComponent _body;
        ISkillEffectManager _skillEffects;
        BattleParticipant _preferredAlly;
        BattleParticipant _preferredEnemy;
        /// <summary>
        /// One entry per skill the participant had at Setup; GetTargets indexes it directly, so a
        /// skill not in that list raises KeyNotFoundException.
        /// </summary>
        Dictionary<Skill, SkillTargeting> _targetingCache;

        //======================================================================
        // Public Properties
        //======================================================================
        public event Action<BattleParticipant> PreferredAllyChanged;
        public event Action<BattleParticipant> PreferredEnemyChanged;

        /// <summary>
        /// Setting the same value again raises no event; PreferredAllyChanged fires only on an
        /// actual change, including the change to null in StopExecution.
        /// </summary>
        public BattleParticipant PreferredAlly
        {
            get { return _preferredAlly; }
            set
            {
                if (_preferredAlly == value) {
                    return;
                }

                _preferredAlly = value;

                if (PreferredAllyChanged != null) {
                    PreferredAllyChanged(_preferredAlly);
                }
            }
        }

        public IEnumerable<BattleParticipant> AllAllies { get; private set; }

        /// <summary>
        /// Same change-only notification rule as PreferredAlly, using PreferredEnemyChanged.
        /// </summary>
        public BattleParticipant PreferredEnemy
        {
            get { return _preferredEnemy; }
            set
            {
                if (_preferredEnemy == value) {
                    return;
                }

                _preferredEnemy = value;

                if (PreferredEnemyChanged != null) {
                    PreferredEnemyChanged(_preferredEnemy);
                }
            }
        }

        public IEnumerable<BattleParticipant> AllEnemies { get; private set; }
        /// <summary>
        /// Filtered lazily by GetTargetsWithinRange, so distance, stealth and line of sight are
        /// re-evaluated each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<BattleParticipant> VisibleEnemies { get; private set; }




        //======================================================================
        // IBattleParticipantComponent Implementation
        //======================================================================
        public void Setup(BattleParticipant participant)
        {
            _participant = participant;
            _self = new []
            {
                _participant
            };
            _obstacleLayerMask = LayerMask.GetMask("Obstacle");
            AllAllies = new List<BattleParticipant>();
            AllEnemies = new List<BattleParticipant>();
            VisibleEnemies = new List<BattleParticipant>();
            // Every entry starts unset, so the first GetTargets call for a skill computes its
            // targets.
            _targetingCache = _participant.Skills.ToDictionary<Skill, Skill, SkillTargeting>(s => s, s => new SkillTargeting());
        }

        public void Teardown()
        {
            // Only the participant reference is cleared here; lists and component references are
            // released in StopExecution.
            _participant = null;
        }

        public void StartExecution()
        {
            // Component lookups happen here rather than in Setup; until this runs, _body and
            // _skillEffects stay null and GetTargets returns false.
            _body = _participant.GetComponent<IBodyComponent>();
            _skillEffects = _participant.GetComponent<ISkillEffectManager>();
        }

        public void Tick(float deltaTime)
        {
            // The lists are rebuilt from the repository every tick, so membership changes show up
            // on the next Tick.
            AllAllies = _participant.Battle.ParticipantRepository.GetParticipants(_participant.TeamID, false).ToList();
            AllEnemies = _participant.Battle.ParticipantRepository.GetOtherParticipants(_participant.TeamID, false).ToList();
            // ViewRange is divided by 100 to get the distance compared against body positions;
            // ViewRange 800 gives a cut-off of 8.0. Stealthed and obstructed enemies are dropped.
            VisibleEnemies = GetTargetsWithinRange(AllEnemies, _participant.stats.ViewRange / 100.0f, true, true);

            // Clearing every entry makes the next GetTargets call for each skill recompute against
            // the fresh lists.
            foreach (var skillTargeting in _targetingCache.Values) {
                skillTargeting.Reset();
            }
        }

        public void StopExecution()
        {
            // Going through the properties raises the change events when a preference was set.
            PreferredAlly = null;
            AllAllies = null;

            PreferredEnemy = null;
            AllEnemies = null;

            VisibleEnemies = null;
            _body = null;
            _skillEffects = null;
        }

        /// <summary>
        /// Returns true when either phase has at least one target; both outputs stay null when the
        /// participant is not running or CanTrigger refuses the skill, with ignoreCooldown passed
        /// through to CanTrigger.
        /// </summary>
        public bool GetTargets(Skill skill, out IEnumerable<BattleParticipant> prePhaseTargets, out IEnumerable<BattleParticipant> primaryPhaseTargets, bool ignoreCooldown = false)
        {
            prePhaseTargets = null;
            primaryPhaseTargets = null;

            if (_participant == null || _body == null || _skillEffects == null) {
                return false;
            }

            if (!_participant.CanTrigger(skill, ignoreCooldown)) {
                return false;
            }

            var skillTargeting = _targetingCache[skill];

            // Both phases are computed together on the first request in a tick and reused for
            // later requests for the same skill.
            if (!skillTargeting.IsSet) {
                skillTargeting.Set(
                    GetPhaseTargets(skill, skill.model.prePhase),
                    GetPhaseTargets(skill, skill.model.primaryPhase)
                );

            }

            prePhaseTargets = skillTargeting.PrePhaseTargets;
            primaryPhaseTargets = skillTargeting.PrimaryPhaseTargets;

            // A phase result is null when the skill has no such phase, hence the null checks;
            // Count() enumerates the lazy sequences, which re-runs their range filters.
            return (primaryPhaseTargets != null && primaryPhaseTargets.Count() > 0) || (prePhaseTargets != null && prePhaseTargets.Count() > 0);
        }


        //======================================================================
        // Private Methods
        //======================================================================
        IEnumerable<BattleParticipant> GetPhaseTargets(Skill skill, SkillPhaseModel phase)
        {
            // Returns null only for a missing phase; any present phase yields a non-null sequence,
            // possibly empty.
            if (phase == null) {
                return null;
            }

            IEnumerable<BattleParticipant> targets;
            float range;
            switch (phase.rangeType) {
                case SkillRangeType.Melee:
                    // Melee reach is the attack range scaled by the attack modifier plus the dash
                    // distance, divided by 100: Range 150, modifier 1.2 and DashDistance 20 give
                    // (180 + 20) / 100 = 2.0.
                    range = (_participant.stats.MeleeAttack.Range * _participant.stats.AttackModifier.Range + _participant.stats.MeleeAttack.DashDistance) / 100.0f;
                    break;
                case SkillRangeType.Ranged:
                    range = phase.projectileRange / 100.0f;
                    break;
                default:
                    // Zero range means no distance limit further down: GetTargetsWithinRange skips
                    // the distance test and GetVisibleEnemiesWithinRange returns every visible
                    // enemy.
                    range = 0.0f;
                    break;
            }

            // Area target types replace the computed range with the effect radius for the skill's
            // level, used as is without the division by 100.
            if (phase.targetType == SkillTargetType.AreaAllies || phase.targetType == SkillTargetType.AreaEnemies) {
                var fieldRadius = phase.GetEffectRadius(skill.Level);
                range = fieldRadius;
            }

            switch (phase.targetType) {
                case SkillTargetType.Self:
                    targets = _self;
                    break;
                case SkillTargetType.SplashAllies:
                    // Sorting on a != preferred puts the preferred ally first because false orders
                    // before true, and OrderBy keeps the rest in list order; SplashAllies takes
                    // one ally other than the caster.
                    targets = AllAllies?.Except(_self).OrderBy(a => a != _preferredAlly).Take(1);
                    break;
                case SkillTargetType.AllAllies:
                    targets = AllAllies?.OrderBy(a => a != _preferredAlly);
                    break;
                case SkillTargetType.Ally:
                    // The caster is not excluded here, unlike SplashAllies.
                    targets = AllAllies?.OrderBy(a => a != _preferredAlly).Take(1);
                    break;
                case SkillTargetType.WeakAlly: {
                    // The fold keeps the participant with the lowest RemainingHealth and, on a
                    // tie, the earlier one: healths 50, 30, 30 select the first 30. An empty list
                    // leaves null, which becomes an empty result.
                    var weakAlly = AllAllies?.Except(_self).Aggregate<BattleParticipant, BattleParticipant>(null, (min, p) => (min != null && p.RemainingHealth >= min.RemainingHealth) ? min : p);
                    targets = (weakAlly != null) ? new []
                    {
                        weakAlly
                    } : null;
                    break;
                }
                case SkillTargetType.MultipleAllies:
                    targets = AllAllies?.Except(_self).OrderBy(a => a != _preferredAlly).Take(phase.targetCount);
                    break;
                case SkillTargetType.AreaAllies: {
                    // Allies in area range are filtered by distance only, with no stealth or
                    // line-of-sight check.
                    var applyRangeAllies = AllAllies != null ? GetTargetsWithinRange(AllAllies, range, false, false) : null;
                    targets = applyRangeAllies?.OrderBy(a => a != _preferredAlly);
                    break;
                }
                case SkillTargetType.Enemy:
                case SkillTargetType.SplashEnemies:
                    // Enemy and SplashEnemies both pick a single visible enemy in range, with
                    // PreferredEnemy first when it qualifies.
                    targets = VisibleEnemies != null ? GetVisibleEnemiesWithinRange(range).OrderBy(e => e != _preferredEnemy).Take(1) : null;
                    break;
                case SkillTargetType.WeakEnemy: {
                    var weakEnemy = VisibleEnemies != null ? GetVisibleEnemiesWithinRange(range).Aggregate<BattleParticipant, BattleParticipant>(null, (min, p) => (min != null && p.RemainingHealth >= min.RemainingHealth) ? min : p) : null;
                    targets = (weakEnemy != null) ? new []
                    {
                        weakEnemy
                    } : null;
                    break;
                }
                case SkillTargetType.AllEnemies:
                    // AllEnemies ignores range, stealth and line of sight.
                    targets = AllEnemies;
                    break;
                case SkillTargetType.MultipleEnemies:
                    targets = VisibleEnemies != null ? GetVisibleEnemiesWithinRange(range).OrderBy(e => e != _preferredEnemy).Take(phase.targetCount) : null;
                    break;
                case SkillTargetType.AreaEnemies: {
                    var applyRangeEnemies = VisibleEnemies != null ? GetVisibleEnemiesWithinRange(range).OrderBy(e => e != _preferredEnemy) : null;
                    targets = applyRangeEnemies;
                    break;
                }
                default:
                    targets = null;
                    break;
            }

            // collection がもつ要素数が0でも返したいので null のときだけ空の配列を返す。
            return targets ?? new BattleParticipant[0];
        }


        IEnumerable<BattleParticipant> GetVisibleEnemiesWithinRange(float range)
        {
            // Only a positive range within view range narrows the list: with ViewRange 800, a
            // range of 2.0 filters to 2.0, while 0 or 10.0 returns VisibleEnemies unchanged, which
            // view range already limits.
            return (range > 0.0f && range <= (_participant.stats.ViewRange / 100.0f)) ? GetTargetsWithinRange(VisibleEnemies, range) : VisibleEnemies;
        }

        IEnumerable<BattleParticipant> GetTargetsWithinRange(IEnumerable<BattleParticipant> candidates, float range, bool checkStealth = false, bool checkLineOfSight = false)
        {
            if (candidates == null) {
                return null;
            }

            // Squared distances are compared to avoid a square root; a zero range gives range2 of
            // 0, which disables the distance test.
            var range2 = (range ) * (range);
            return candidates
                .Where(opponent => {
                    // stealth は無視する
                    if (checkStealth) {
                        // A candidate with any active Stealth effect is dropped; a candidate
                        // without an effect manager is not treated as stealthed.
                        var effectManager = opponent.GetComponent<ISkillEffectManager>();
                        if (effectManager != null && effectManager.CountActive(SkillEffectFlags.Stealth) > 0) {
                            return false;
                        }
                    }

                    // Candidates without a body are always excluded, even when no range or sight
                    // check is requested.
                    var body = opponent.GetComponent<IBodyComponent>();
                    if (body == null) {
                        return false;
                    }
                    if (range2 > 0.0f) {
                        var sqrDist = (body.Origin - _body.Origin).sqrMagnitude;
                        if (sqrDist > range2) {
                            return false;
                        }
                    }

                    // Linecast returns true when an Obstacle-layer collider lies between the two
                    // centres of mass, which counts as no line of sight.
                    return !checkLineOfSight || !Physics.Linecast(_body.CenterOfMass, body.CenterOfMass, _obstacleLayerMask);
                });
        }

        /// <summary>
        /// Per-skill cache for one tick; IsSet tells a not-yet-computed entry apart from one
        /// computed with null phase results.
        /// </summary>
        class SkillTargeting
        {
            public IEnumerable<BattleParticipant> PrePhaseTargets { get; private set; }
            public IEnumerable<BattleParticipant> PrimaryPhaseTargets { get; private set; }
            public bool IsSet { get; private set; }

            public void Reset()
            {
                PrePhaseTargets = null;
                PrimaryPhaseTargets = null;
                IsSet = false;
            }

            public void Set(IEnumerable<BattleParticipant> prePhaseTargets, IEnumerable<BattleParticipant> primaryPhaseTargets)
            {
                PrePhaseTargets = prePhaseTargets;
                PrimaryPhaseTargets = primaryPhaseTargets;
                IsSet = true;
            }
        }
    }
}
