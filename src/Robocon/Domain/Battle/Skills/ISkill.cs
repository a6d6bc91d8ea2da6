/*
 * Skill contract shared by IRobotSkill and IPilotSkill. It holds settings for FX, animation,
 * projectiles, range and targeting, plus its effect archetypes and mask. It provides readiness and
 * target checks, target gathering and a Triggered event.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Serialization;

namespace BridaFen.Robocon.Domain.Battle.Skills
{

    public interface ISkill
    {

        /// <summary>
        /// After the skill itself, Triggered's arguments match OnTriggered's parameters in the same
        /// order.
        /// </summary>
        event Action<ISkill, ParticipantRef, CellPatternTransform, IEnumerable<ParticipantRef>> Triggered;

        ParticipantRef Participant { get; }

        int Id { get; }

        int Level { get; }

        SkillType Type { get; }

        SkillActivationType ActivationType { get; }

        SkillTargetType TargetType { get; }

        string FXPreset { get; }

        /// <summary>
        /// FXTimeout, AnimationVariant and UseRandomVariant are nullable, so null stays distinct
        /// from zero or false.
        /// </summary>
        float? FXTimeout { get; }

        ProjectileType ProjectileType { get; }

        string ProjectileFXPreset { get; }

        string ProjectilePrefab { get; }

        string Animation { get; }

        int? AnimationVariant { get; }

        bool? UseRandomVariant { get; }

        int Range { get; }

        bool IsIntangible { get; }

        bool IsDodgeable { get; }

        bool IsCounterable { get; }

        bool IsBlocking { get; }

        EffectPattern EffectPattern { get; }

        IEnumerable<ISkillEffect> SkillEffectArchetypes { get; }

        ISkillEffect PrimarySkillEffectArchetype { get; }

        /// <summary>
        /// A SkillEffectFlags value, so it can combine several effect bits.
        /// </summary>
        SkillEffectFlags SkillEffectMask { get; }

        bool CheckIsReady(IBattleSimulation simulation);

        bool CheckIsValidTarget(IBattleSimulation simulation, ParticipantRef target, CellPatternTransform transform);

        bool CheckIsComboAttack(IBattleSimulation simulation, ParticipantRef target);

        /// <summary>
        /// preferedTarget and transform are the same kinds of value that CheckIsValidTarget checks.
        /// </summary>
        IEnumerable<ParticipantRef> GetTargets(IBattleSimulation simulation,
            ParticipantRef preferedTarget, CellPatternTransform transform);

        void OnTriggered(ParticipantRef primaryTarget, CellPatternTransform transform,
            IEnumerable<ParticipantRef> targets);
    }
}
