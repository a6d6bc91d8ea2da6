/*
 * Robot stats where each stat is an IMutableStat, one per StatType member, with a Changed event.
 */
using System;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public interface IFilteredStats : ICloneable, IRobotStats
    {
        event Action<StatChange> Changed;

        IMutableStat<float> AgilityStat { get; }

        IMutableStat<float> AttackStat { get; }

        IMutableStat<int> AttackRangeStat { get; }

        IMutableStat<float> DefenseStat { get; }

        IMutableStat<float> CriticalRateStat { get; }

        IMutableStat<float> CriticalMultiplierStat { get; }

        IMutableStat<int> MobilityStat { get; }

        /// <summary>
        /// HpStat is float while IRobotStats.Hp is int; AttackRange, Mobility and InitSkillGauge
        /// stay int.
        /// </summary>
        IMutableStat<float> HpStat { get; }

        IMutableStat<int> InitSkillGaugeStat { get; }

        /// <summary>
        /// CounterAttack, Dodge and HitChance have no IRobotStats member of the same name.
        /// </summary>
        IMutableStat<float> CounterAttackStat { get; }

        IMutableStat<float> DodgeStat { get; }

        IMutableStat<float> HitChanceStat { get; }

        IMutableStat<float> ShieldStat { get; }
    }
}
