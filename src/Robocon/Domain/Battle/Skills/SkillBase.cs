/*
 * Implements the shared part of a skill built from a SkillModel, with most properties read
 * straight from the model. The constructor turns the model's effect descriptions into effect
 * archetypes through a factory and combines their types into one flag mask. Subclasses supply
 * activation, readiness and any overrides for pattern, range and animation. GetTargets gathers
 * candidates from the grid, filters them with CheckIsValidTarget, puts the preferred target first
 * and caps the count. OnTriggered runs the subclass hook and then raises Triggered.
 */
using BridaFen.Robocon.Domain.Battle.ATB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public abstract class SkillBase<T> : ISkill where T : SkillModel
    {
        /// <summary>
        /// Passes a null model, so the constructor builds nothing and the archetype properties and
        /// mask keep their defaults.
        /// </summary>
        public SkillBase()
            : this(null, ParticipantRef.Null, (T)null)
        {
        }

        public SkillBase(ISkillEffectFactory skillEffectFactory, ParticipantRef participant, T model)
        {
            Participant = participant;
            // Model is set before the effects are built because the factory receives this skill,
            // and SkillEffectFactory reads skill.Level, which reads Model.
            Model = model;

            if (Model != null)
            {
                // Effects the factory cannot build come back null and are dropped, so the array
                // can be shorter than model.skillEffects.
                SkillEffectArchetypes = Model.skillEffects
                    .Select(e => skillEffectFactory.Create(this, e))
                    .Where(e => e != null)
                    .ToArray();

                // SingleOrDefault gives null when no archetype wraps model.primaryEffect and
                // throws if more than one does.
                PrimarySkillEffectArchetype = SkillEffectArchetypes
                    .Where(e => e.Model == Model.primaryEffect)
                    .SingleOrDefault();

                // ORs every effect type's mask into one set, e.g. masks Stun and Shield give Stun
                // | Shield; no effects leave None.
                SkillEffectMask = SkillEffectArchetypes
                    .Aggregate(SkillEffectFlags.None, (mask, e) => mask | e.Type.GetMask());
            }
        }

        /// <summary>
        /// The empty delegate lets the event be raised without a null check.
        /// </summary>
        public event Action<ISkill, ParticipantRef, CellPatternTransform, IEnumerable<ParticipantRef>> Triggered = delegate { };

        public virtual ParticipantRef Participant { get; private set; }
        protected T Model { get; private set; }

        public virtual int Id => Model.id;

        public virtual int Level => Model.level;

        public virtual SkillType Type => Model.type;

        public abstract SkillActivationType ActivationType { get; }

        public abstract bool CheckIsReady(IBattleSimulation simulation);

        public virtual SkillTargetType TargetType => Model.targetType;

        public virtual ProjectileType ProjectileType => Model.projectileType;

        public virtual string ProjectileFXPreset => Model.projectileFXPreset;

        public virtual string ProjectilePrefab => Model.projectilePrefab;

        public virtual SkillEffectFlags SkillEffectMask { get; private set; }

        public virtual string FXPreset => Model.fxPreset;

        public virtual float? FXTimeout => Model.fxTimeout;

        public virtual IEnumerable<ISkillEffect> SkillEffectArchetypes { get; private set; }

        public virtual ISkillEffect PrimarySkillEffectArchetype { get; private set; }

        public virtual bool IsIntangible => Model.isIntangible;

        public virtual bool IsDodgeable => Model.isDodgeable;

        public virtual bool IsCounterable => Model.isCounterable;

        public virtual bool IsBlocking => false;

        public virtual string Animation => null;

        public virtual int? AnimationVariant => null;

        public virtual bool? UseRandomVariant => null;

        public virtual int Range => 0;

        public virtual EffectPattern EffectPattern => EffectPattern.Null;

        public IEnumerable<ParticipantRef> GetTargets(IBattleSimulation simulation, ParticipantRef preferedTarget, CellPatternTransform transform)
        {
            IEnumerable<ParticipantRef> targets;

            // With no pattern, candidates are all participants within Range of the origin cell;
            // otherwise each pattern cell, moved by the transform, gives its occupant, and empty
            // cells fail the ParticipantRef.Null check below.
            if (EffectPattern == EffectPattern.Null)
            {
                targets = simulation.Grid.GetParticipantsAround(transform.translation, Range);
            }
            else
            {
                var cells = transform.Apply(EffectPattern.pattern);

                targets = cells.cells
                    .Select(c => simulation.Grid.GetCellOccupant(c));
            }

            // OrderBy on a bool is stable and puts false first, so the preferred target leads and
            // the rest keep grid order. The query is deferred and reads the grid again on each
            // enumeration.
            targets = targets
                .Where(t => CheckIsValidTarget(simulation, t, transform))
                .OrderBy(t => t != preferedTarget); // prefered target is checked priorly

            // A limit of zero or below means no cap; a limit of 1 keeps the preferred target if
            // valid, otherwise the first valid one.
            var targetLimit = TargetType.GetTargetLimit();

            if (targetLimit > 0)
            {
                targets = targets.Take(targetLimit);
            }

            return targets;
        }

        public void OnTriggered(ParticipantRef primaryTarget, CellPatternTransform transform, IEnumerable<ParticipantRef> targets)
        {
            OnTriggeredPrimitive(primaryTarget, transform, targets);
            Triggered(this, primaryTarget, transform, targets);
        }

        protected virtual void OnTriggeredPrimitive(ParticipantRef primaryTarget, CellPatternTransform transform, IEnumerable<ParticipantRef> targets)
        {
        }

        public virtual bool CheckIsValidTarget(IBattleSimulation simulation, ParticipantRef target, CellPatternTransform transform)
            => CheckIsValidTarget(simulation, target, transform, TargetType);

        /// <summary>
        /// Checks run in order: null, the actor itself, Self, adjacency, team, then line of sight;
        /// the first failing step returns false.
        /// </summary>
        protected bool CheckIsValidTarget(IBattleSimulation simulation, ParticipantRef target, CellPatternTransform transform, SkillTargetType targetType)
        {
            if (target == ParticipantRef.Null)
                return false;

            if (target == Participant)
                return targetType == SkillTargetType.Self || targetType == SkillTargetType.AllAllies;

            if (targetType == SkillTargetType.Self) // and target != Participant, as previous condition was negative
                return target == Participant;

            // Distance is measured from the skill's origin cell, not from the actor, and only 0 or
            // 1 passes.
            if (targetType == SkillTargetType.NearbyAllies || targetType == SkillTargetType.NearbyEnemies)
            {
                var cell = simulation.Grid.GetCell(target);
                var distance = transform.translation.GetDistanceTo(cell);

                if (distance > 1)
                    return false;
            }

            // A charmed actor on team 0 gets 1, so its Enemy skills reject team 1 and hit team 0.
            // The target's stored teamId is compared unchanged, and target types in neither group
            // skip the team check.
            var actorTeamID = SkillEffectChecker.GetEffectiveTeamID(Participant, simulation);

            switch (targetType)
            {
                case SkillTargetType.Ally:
                case SkillTargetType.NearbyAllies:
                case SkillTargetType.AreaAllies:
                case SkillTargetType.AllAllies:
                    if (target.teamId != actorTeamID)
                        return false;
                    break;
                case SkillTargetType.Enemy:
                case SkillTargetType.NearbyEnemies:
                case SkillTargetType.AreaEnemies:
                case SkillTargetType.AllEnemies:
                    if (target.teamId == actorTeamID)
                        return false;
                    break;
            }

            // Intangible skills skip the line-of-sight test.
            if (IsIntangible)
                return true;

            return simulation.Grid.IsInSight(Participant, transform.translation, target);
        }

        public virtual bool CheckIsComboAttack(IBattleSimulation simulation, ParticipantRef target)
            => false;

        public override string ToString()
            => Model.ToString();
    }
}
