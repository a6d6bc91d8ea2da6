/*
 * Thirteen stat kinds, one per IMutableStat property of IFilteredStats; Hp is 0, so it is the
 * default.
 */
namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public enum StatType
    {
        Hp,
        Agility,
        Attack,
        AttackRange,
        Defense,
        CriticalRate,
        CriticalMultiplier,
        Mobility,
        InitSkillGauge,
        CounterAttack,
        Dodge,
        HitChance,
        Shield
    }
}
