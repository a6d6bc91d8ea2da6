/*
 * Effect kinds numbered 0 for None through 19 for AttackDamage; each non-None value is the shift
 * used by the SkillEffectFlags bit of the same name.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public enum SkillEffectType
    {
        None,
        Damage,
        PercentageDamage,
        DamageOverTime,
        Heal,
        HealOverTime,
        Buff,
        Debuff,
        Shield,
        Knockback,
        LifeSteal,
        PercentageLifeSteal,
        Sacrifice,
        Transport,
        Stun,
        Silence,
        HealBlock,
        Charm,
        Resurrect,
        AttackDamage
    }
}
