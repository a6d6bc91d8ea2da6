/*
 * Bit flags, one per SkillEffectType: each flag equals 1 shifted left by that type's value, so
 * Heal (4) is 1 << 4 = 16. No member has the value 1.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    [Flags]
	public enum SkillEffectFlags
	{
		None = 0,

        Damage = 1 << 1,

		PercentageDamage = 1 << 2,

		DamageOverTime = 1 << 3,

		Heal = 1 << 4,
  
		HealOverTime = 1 << 5,

		Buff = 1 << 6,

        Debuff = 1 << 7,

		Shield = 1 << 8,

        Knockback = 1 << 9,

        LifeSteal = 1 << 10,

        PercentageLifeSteal = 1 << 11,

        Sacrifice = 1 << 12,

        Transport = 1 << 13,

        Stun = 1 << 14,

        Silence = 1 << 15,

        HealBlock = 1 << 16,

        Charm = 1 << 17,

        Resurrect = 1 << 18,

		AttackDamage = 1 << 19,
		
		/// <summary>
		/// The two groups split all nineteen flags with no overlap: six are positive and thirteen
		/// are negative.
		/// </summary>
		POSITIVE_EFFECTS = Heal | HealOverTime | Buff | Shield | Transport | Resurrect,

		NEGATIVE_EFFECTS = Damage | PercentageDamage | DamageOverTime | Debuff
		                   | Knockback | LifeSteal | PercentageLifeSteal | Sacrifice
		                   | Stun | Silence | HealBlock | Charm | AttackDamage
	}
}
