/*
 * Damage and chance rules for a battle. It computes damage from a base attack or as a skill
 * percentage, runs hit, counter and combo checks, and exposes its settings through Config.
 */
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public interface IDamageCalculator
    {

        DamageCalculatorConfig Config { get; }

        /// <summary>
        /// canCrit and canCombo default to false, so callers that want critical or combo handling
        /// must pass true.
        /// </summary>
        IDamageInfo ComputeDamage(IBattleParticipant source, IBattleParticipant target,
            float baseAttack, ISkillEffect skillEffect, HitInfo hitInfo, bool canCrit = false, bool canCombo = false);

		IDamageInfo ComputePercentageSkillDamage(ISkillEffect skillEffect, float damagePercent,
			IBattleParticipant target, HitInfo hitInfo, bool useCurrent = false, bool canKill = true);

		float DetermineBasicAttackHitChance(IBattleParticipant source, IBattleParticipant target);

		float DetermineSkillHitChance(IBattleParticipant source, IBattleParticipant target);

		bool CheckChance(float successChance, bool defaultOutcome);

        bool DetermineCounterAttack(IBattleParticipant source, IBattleParticipant target);

        /// <summary>
        /// The combo queries take a simulation and ParticipantRef values instead of
        /// IBattleParticipant.
        /// </summary>
        bool CheckComboAttackEligible(IBattleSimulation simulation, ParticipantRef sourceRef, ParticipantRef targetRef);

        IBattleParticipant GetComboAttackHelper(IBattleSimulation simulation, ParticipantRef sourceRef, ParticipantRef targetRef);
    }
}
