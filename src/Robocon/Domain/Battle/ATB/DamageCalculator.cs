/*
 * Computes combat numbers: attack damage from attack and defense scaled by affinity, shield,
 * combo, critical and random multipliers; percentage-of-health skill damage; hit, critical and
 * counterattack chances; and combo eligibility from grid positions. All tuning comes from an
 * immutable DamageCalculatorConfig and all randomness from an optional generator. Without a
 * generator the random multiplier is 1, CheckChance returns the caller's default unless the chance
 * is at or beyond 0 or 1, and counterattacks happen whenever their chance is positive. Damage
 * results come back as DamageInfo records that break the final damage down by multiplier.
 */
using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class DamageCalculator : IDamageCalculator
    {
        /// <summary>
        /// Mutable record filled by the compute methods and exposed to callers only through
        /// IDamageInfo.
        /// </summary>
        private class DamageInfo : IDamageInfo
        {
            public IBattleParticipant Source { get; set; }
            public IBattleParticipant Target { get; set; }
            public HitInfo HitInfo { get; set; }
            public ISkillEffect SkillEffect { get; set; }
            public bool Hit { get; set; }
            public float AffinityFavorability { get; set; }
            public float Damage { get; set; }
            public float BaseDamage { get; set; }
            public float BlockedDamage { get; set; }
            public float AbsorbedDamage { get; set; }
            public float CriticalDamage { get; set; }
            public float RandomDamage { get; set; }
            public float ComboDamage { get; set; }
            public float AffinityDamage { get; set; }
        }
        
        public DamageCalculatorConfig Config { get; private set; }
        /// <summary>
        /// May be null; each method that rolls has its own deterministic fallback for that case.
        /// </summary>
        private readonly IRandomNumberGenerator _random;
        
        /// <summary>
        /// Uses DamageCalculatorConfig.Default.
        /// </summary>
        public DamageCalculator(IRandomNumberGenerator random = null) : this(DamageCalculatorConfig.Default, random) {}
        public DamageCalculator(DamageCalculatorConfig config, IRandomNumberGenerator random = null)
        {
            Config = config;
            _random = random;
        }

        /// <summary>
        /// Example with no crit, no combo and no generator: baseAttack 100 and attack multiplier
        /// 1.2 give 120; defense base 50 with multiplier 1 gives 50; base damage 70; favourable
        /// affinity 1.5 and shield 0.2 (multiplier 0.8) give 70 × 1.5 × 0.8 = 84.
        /// </summary>
        public IDamageInfo ComputeDamage(IBattleParticipant source, IBattleParticipant target, float baseAttack, ISkillEffect skillEffect, HitInfo hitInfo, bool canCrit = false, bool canCombo = false)
        {
            // The crit roll happens only when canCrit is set; with no generator it falls back to
            // no crit unless the crit chance is at least 1.
            var isCritical = canCrit && CheckChance(DetermineCritChance(source.Stats), false);
            var attackMod = ComputeAttackMod(source.Stats, baseAttack);
            var defenseMod = ComputeDefenseMod(target.Stats);
            var affinityMultiplier = GetAffinityBuff(source.Stats.Affinity, target.Stats.Affinity);
            var comboMultiplier = canCombo ? GetComboBonus(source, target) : 1f;
            var shieldMultiplier = ComputeShieldBonus(target.Stats);
            var criticalMultiplier = ComputeCriticalBonus(source.Stats, isCritical);
            var randomMultiplier = ComputeRandomizer();
            
            // Compute Base Damage (not including buffs)
            var baseDamage = Math.Max(attackMod - defenseMod, Config.minimumDamage);
            // Each breakdown field below is damage minus damage with that one multiplier removed,
            // so the fields overlap rather than sum. In the example, AffinityDamage is 84 - 84 /
            // 1.5 = 28 and BlockedDamage is 84 - 105 = -21, because a multiplier below 1 gives a
            // negative part.
            var damage = baseDamage * affinityMultiplier * shieldMultiplier * comboMultiplier * criticalMultiplier * randomMultiplier;
            damage = Math.Max(damage, Config.minimumDamage);
            
            return new DamageInfo
            {
                Source = source,
                Target = target,
                Damage = damage,
                SkillEffect = skillEffect,
                HitInfo = hitInfo,
                BaseDamage = baseDamage,
                CriticalDamage = damage - (damage / criticalMultiplier),
                RandomDamage = damage - (damage / randomMultiplier),
                AffinityDamage = damage - (damage / affinityMultiplier),
                AffinityFavorability = affinityMultiplier,
                ComboDamage = damage - (damage / comboMultiplier),
                BlockedDamage = damage - (damage / shieldMultiplier)
            };
        }

        /// <summary>
        /// Ignores defense, shield, critical and combo, and uses affinity 1 when a skill damages
        /// its own source. Example: 0.1 of 500 health with affinity 1.5 and no generator gives 75;
        /// useCurrentHp bases this on RemainingHealth instead of maximum Hp.
        /// </summary>
        public IDamageInfo ComputePercentageSkillDamage(ISkillEffect skillEffect, float damagePercent,
            IBattleParticipant target, HitInfo hitInfo, bool useCurrentHp = false, bool canKill = true)
        {
            var source = skillEffect.Source;
            var affinityMultiplier = source == target ? 1f : GetAffinityBuff(source.Stats.Affinity, target.Stats.Affinity);
            var randomMultiplier = ComputeRandomizer();
            var targetHp = useCurrentHp ? target.RemainingHealth : target.Stats.Hp;

            var damage = damagePercent * targetHp * affinityMultiplier * randomMultiplier;
            
            var damageInfo = new DamageInfo
            {
                Source = source,
                Target = target,
                Damage = damage ,
                SkillEffect = skillEffect,
                HitInfo = hitInfo,
                BaseDamage = damage,
                AffinityDamage = damage - (damage / affinityMultiplier),
                AffinityFavorability = affinityMultiplier,
            };
            
            // The minimum is applied first, so the canKill clamp below takes precedence over it.
            // Example: remaining health 50 with 75 damage and canKill false gives 49, leaving the
            // target at 1.
            damageInfo.Damage = Math.Max(damageInfo.Damage, Config.minimumDamage);
            
            if (!canKill && target.RemainingHealth - damageInfo.Damage < 1)
                damageInfo.Damage = target.RemainingHealth - 1;
            
            // BaseDamage is overwritten with the final clamped value, while AffinityDamage keeps
            // the pre-clamp figure.
            damageInfo.BaseDamage = damageInfo.Damage;
            
            return damageInfo;
        }

        /// <summary>
        /// Attack is the caller's base attack times the source's attack stat multiplier.
        /// </summary>
        public float ComputeAttackMod(IFilteredStats sourceStats, float baseAttack)
        {
            var unitMultiplier = sourceStats.AttackStat.Multiplier;
            const float modMultiplier = 1f;

            return baseAttack * unitMultiplier * modMultiplier;
        }

        /// <summary>
        /// Unlike attack, defense takes its base from the target's own defense stat rather than
        /// from the caller.
        /// </summary>
        public float ComputeDefenseMod(IFilteredStats targetStats)
        {
            var baseDefense = targetStats.DefenseStat.BaseValue;
            var unitMultiplier = targetStats.DefenseStat.Multiplier;
            const float defaultMult = 1f;

            return baseDefense * unitMultiplier * defaultMult;
        }

        /// <summary>
        /// Returns the stat's base plus bonus, used directly as the damage multiplier on a crit,
        /// and 1 otherwise.
        /// </summary>
        public float ComputeCriticalBonus(IFilteredStats sourceStats, bool isCritical)
        {
            return isCritical ? sourceStats.CriticalMultiplierStat.BaseValue + sourceStats.CriticalMultiplierStat.Bonus : 1f;
        }

        /// <summary>
        /// Triangle: Physical beats Thermal, Thermal beats Electrical and Electrical beats
        /// Physical, and the reverse pairs get the unfavourable value (1.5 and 0.5 by default). Any
        /// other pair of differing affinities throws.
        /// </summary>
        public float GetAffinityBuff(RobotAffinity sourceAffinity, RobotAffinity targetAffinity)
        {
            if (sourceAffinity == targetAffinity) return 1f;
            
            switch (sourceAffinity)
            {
                case RobotAffinity.Physical:
                    if (targetAffinity == RobotAffinity.Thermal) return Config.favorableAffinityBonus;
                    if (targetAffinity == RobotAffinity.Electrical) return Config.unfavorableAffinityBonus;
                    break;
                case RobotAffinity.Thermal:
                    if (targetAffinity == RobotAffinity.Electrical) return Config.favorableAffinityBonus;
                    if (targetAffinity == RobotAffinity.Physical) return Config.unfavorableAffinityBonus;
                    break;
                case RobotAffinity.Electrical:
                    if (targetAffinity == RobotAffinity.Physical) return Config.favorableAffinityBonus;
                    if (targetAffinity == RobotAffinity.Thermal) return Config.unfavorableAffinityBonus;
                    break;
            }
            throw new Exception("Unexpected failure to determine affinity bonus");
        }

        /// <summary>
        /// Draws from the generator between the config's random damage bounds, or returns a neutral
        /// 1 when there is no generator.
        /// </summary>
        private float ComputeRandomizer()
        {
            return _random != null
                ? (float)_random.NextDouble(Config.randomDamageMin, Config.randomDamageMax)
                : 1;
        }

        private float ComputeShieldBonus(IFilteredStats stats)
        {
            // Shield 0.25 gives 0.75; a shield of 1 or more clamps to 0, and a negative shield
            // clamps to 1 so it never raises damage.
            var shieldMultiplier = 1 - stats.Shield;
            shieldMultiplier = UnityEngine.Mathf.Clamp(shieldMultiplier, 0, 1);
            return shieldMultiplier;
        }

        private float DetermineHitChance(IFilteredStats sourceStats, IFilteredStats targetStats, float base_rate, float bonus_rate)
        {
            float source_agility = GetAgilityMod(sourceStats);
            float target_agility = GetAgilityMod(targetStats);

            // Target agility is floored at 1 before it becomes the divisor in the ratio.
            target_agility = UnityEngine.Mathf.Max(target_agility, 1);
            float overall_modifier = sourceStats.HitChanceStat.Value - targetStats.DodgeStat.Value;
            // Example with the default attack rates and equal agility: 0.6 + 0.3 × √1 = 0.9, plus
            // hit stat minus dodge stat, then clamped to the config's range of 0 to 1.
            float hit_chance = base_rate + bonus_rate * (float)Math.Sqrt(source_agility / target_agility) + overall_modifier;

            hit_chance = UnityEngine.Mathf.Clamp(hit_chance, Config.minHitChance, Config.maxHitChance);

            return hit_chance;
        }

        public float DetermineBasicAttackHitChance(IBattleParticipant source, IBattleParticipant target)
        {
            return DetermineHitChance(source.Stats, target.Stats, Config.attackBaseHitRate, Config.attackBonusHitRate);
        }

        public float DetermineSkillHitChance(IBattleParticipant source, IBattleParticipant target)
        {
            return DetermineHitChance(source.Stats, target.Stats, Config.skillBaseHitRate, Config.skillBonusHitRate);
        }

        /// <summary>
        /// Base plus bonus with no clamp; CheckChance treats any value of 1 or more as certain.
        /// </summary>
        public float DetermineCritChance(IFilteredStats stats)
        {
            return stats.CriticalRateStat.BaseValue + stats.CriticalRateStat.Bonus;
        }

        public bool DetermineCounterAttack(IBattleParticipant source, IBattleParticipant target)
        {
            var sourceStats = source.Stats;
            var targetStats = target.Stats;

            var sourceAgility = GetAgilityMod(sourceStats);
            var targetAgility = GetAgilityMod(targetStats);

            var rateStat = sourceStats.CounterAttackStat.Value;
            // Example with the defaults and equal agility: 0.2 + 0.3 × 1 + the counter stat,
            // capped at 1 but with no lower bound, so a negative chance never succeeds.
            var counterChance = Config.baseCounterChance + Config.baseCounterChanceBonus * sourceAgility / targetAgility + rateStat;
            counterChance = Math.Min(counterChance, Config.maxCounterChance);

            if (_random == null) return counterChance > 0;

            return _random.NextDouble() <= counterChance;
        }

        /// <summary>
        /// Defaults give 1.5, times 1.2 for an affinity match and 1.2 for an organization match, so
        /// at most 2.16.
        /// </summary>
        public float GetComboBonus(IBattleParticipant source, IBattleParticipant target)
        {
            var comboTarget = GetComboAttackHelper(source.Simulation, source.GetRef(), target.GetRef());
            if (comboTarget == null) return 1; // No Combo, return no bonus

            var comboMultiplier = Config.comboMultiplier;

            // Favorable Affinity = Affinity match between the attacker and the casting combo-target
            if (source.Stats.Affinity == comboTarget.Stats.Affinity)
                comboMultiplier *= Config.comboAffinityMatchMultiplier;

            // Organization Helper = Organization match between the coordinate pilots; a robot
            // without pilot, such as a wave enemy, has no organization to match
            if (source.Pilot != null && comboTarget.Pilot != null
                && source.Pilot.MasterPilot.OrgId == comboTarget.Pilot.MasterPilot.OrgId)
                comboMultiplier *= Config.comboOrganizationMatchMultiplier;
            
            return comboMultiplier;
        }

        public bool CheckComboAttackEligible(IBattleParticipant source, IBattleParticipant target)
        {
            return CheckComboAttackEligible(source.Simulation, source.GetRef(), target.GetRef());
        }

        public bool CheckComboAttackEligible(IBattleSimulation simulation, ParticipantRef sourceRef, ParticipantRef targetRef)
        {
            return GetComboAttackHelper(simulation, sourceRef, targetRef) != null;
        }

        /// <summary>
        /// Returns the participant able to assist a combo, or null when there is none; off-grid
        /// lookups that throw IndexOutOfRangeException count as no combo.
        /// </summary>
        public IBattleParticipant GetComboAttackHelper(IBattleSimulation simulation, ParticipantRef sourceRef, ParticipantRef targetRef)
        {
            CellCoordinates source, target;
            try
            {
                source = simulation.Grid.GetCell(sourceRef);
                target = simulation.Grid.GetCell(targetRef);
            }
            catch (IndexOutOfRangeException)
            {
                // Cell was off-grid
                return null;
            }

            // Combo only triggers for directly adjacent attacks
            if (source.GetDistanceTo(target) != 1) return null;

            // Allow combo attacks if a friendly unit is standing on the cell opposite the source
            var comboCell = simulation.Grid.GetOpposingCell(source, target);
            var comboRef = simulation.Grid.GetCellOccupant(comboCell);
            if (comboRef == ParticipantRef.Null)
                return null;

			var participant = simulation.GetParticipant(comboRef);
			if (participant == null) return null;

			// Verify target to the combo helper
			var sourceTeamId = SkillEffectChecker.GetEffectiveTeamID(sourceRef, simulation);
            var comboHelperTeamId = SkillEffectChecker.GetEffectiveTeamID(participant);

			// Check if ally is spellbound - comboing off a spellbound ally also known as Revenge should be considered an enemy of the source for friendly fire check
			if (comboHelperTeamId != sourceTeamId || SkillEffectChecker.IsStunned(participant)) return null;
            
            return participant;
        }

        /// <summary>
        /// Certain and impossible chances are decided before the generator check, so they hold even
        /// with no generator. A roll of exactly 1 also counts as success. Example: with chance 0.3,
        /// a roll of 0.29 succeeds and 0.3 fails.
        /// </summary>
        public bool CheckChance(float successChance, bool defaultOutcome)
        {
            if (successChance >= 1f) return true;
            if (successChance <= 0f) return false;
            
            if (_random == null) return defaultOutcome;
            
            successChance = UnityEngine.Mathf.Clamp (successChance, 0f, 1f);

            var roll = _random.NextDouble();
            return roll < successChance || roll == 1;
        }

        /// <summary>
        /// Agility is the stat's base value times its multiplier; both hit and counter chances use
        /// it.
        /// </summary>
        public float GetAgilityMod(IFilteredStats stats)
        {
            return stats.AgilityStat.BaseValue * stats.AgilityStat.Multiplier;
        }

        private DamageInfo CreateDefaultDamageInfo()
        {
            return new DamageInfo
            {
                Source = null,
                Target = null,
                HitInfo = default(HitInfo)
            };
        }
    }
    
    /// <summary>
    /// Immutable tuning values; the constructor is positional, so the argument order must match
    /// each field's meaning.
    /// </summary>
    public struct DamageCalculatorConfig
    {
        public readonly float
            minimumDamage,
            
            randomDamageMin,
            randomDamageMax,

            attackBaseHitRate,
            attackBonusHitRate,
            skillBaseHitRate,
            skillBonusHitRate,
            maxHitChance,
            minHitChance,
            baseCounterChance,
            baseCounterChanceBonus,
            maxCounterChance,

            favorableAffinityBonus,
            unfavorableAffinityBonus,
            comboMultiplier,
            comboAffinityMatchMultiplier,
            comboOrganizationMatchMultiplier;

        public DamageCalculatorConfig(float minDamage,
            float randomMin, float randomMax,
            float attackHitChance, float attackHitChanceBonus,
            float skillHitChance, float skillHitChanceBonus,
            float maxHitChance, float minHitChance,
            float baseCounterChance, float baseCounterChanceBonus, float maxCounterChance,
            float favorableAffinityBonus, float unfavorableAffinityBonus,
            float comboMultiplier, float comboAffinityMatchMultiplier,
            float comboOrgMatchMultiplier)
        {
            minimumDamage = minDamage;

            randomDamageMin = randomMin;
            randomDamageMax = randomMax;

            attackBaseHitRate = attackHitChance;
            attackBonusHitRate = attackHitChanceBonus;
            skillBaseHitRate = skillHitChance;
            skillBonusHitRate = skillHitChanceBonus;
            this.maxHitChance = maxHitChance;
            this.minHitChance = minHitChance;
            this.baseCounterChance = baseCounterChance;
            this.baseCounterChanceBonus = baseCounterChanceBonus;
            this.maxCounterChance = maxCounterChance;

            this.favorableAffinityBonus = favorableAffinityBonus;
            this.unfavorableAffinityBonus = unfavorableAffinityBonus;
            this.comboMultiplier = comboMultiplier;
            this.comboAffinityMatchMultiplier = comboAffinityMatchMultiplier;
            this.comboOrganizationMatchMultiplier = comboOrgMatchMultiplier;
        }

        /// <summary>
        /// In order: minimum damage 1; random range 0.95 to 1.1; attack hit 0.6 plus 0.3 bonus;
        /// skill hit 0.9 plus 0.1 bonus; hit chance bounds 1 and 0; counter 0.2 plus 0.3 bonus,
        /// capped at 1; affinity 1.5 and 0.5; combo 1.5 with 1.2 and 1.2 for affinity and
        /// organization matches.
        /// </summary>
        public static readonly DamageCalculatorConfig
            Default = new DamageCalculatorConfig(
                1f,
				0.95f,
                1.1f,
                0.6f,
                0.3f,
                0.9f,
                0.1f,
                1f,
                0f,
                0.2f,
                0.3f,
                1f,
                1.5f,
                0.5f,
                1.5f,
                1.2f,
                1.2f);
    }
}
