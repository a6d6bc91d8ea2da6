/*
 * Wraps an IRobotStats in one MutableStat per combat stat, each built with the base value and a
 * pair of range values. It answers IRobotStats through them: combat values read each stat's Value,
 * while identity, visuals and skills pass straight through to the base. Subscribe hooks every
 * stat's filter list, so adding or removing a filter becomes a StatChange on Changed. The before
 * and after values come from running the filter sequence over the stat's base value. Clone builds
 * a copy through the private constructor, which clones every stat and subscribes the copy's own
 * stats, while the base object is shared.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    /// <summary>
    /// A robot's stats in battle: each value starts from the robot's own and goes through the
    /// filters that effects add. Counter attack, dodge and hit chance start at 0 and only change
    /// through filters.
    /// </summary>
    public class FilteredStats : IFilteredStats
    {
        /// <summary>
        /// Shared by every clone, so identity, FX and skill values are read live from the same
        /// object.
        /// </summary>
        private readonly IRobotStats _base;

        private readonly MutableStat<float> _agility;
        private readonly MutableStat<float> _attack;
        private readonly MutableStat<int> _attackRange;
        private readonly MutableStat<float> _defense;
        private readonly MutableStat<float> _criticalRate;
        private readonly MutableStat<float> _criticalMultiplier;
        private readonly MutableStat<int> _mobility;
        private readonly MutableStat<float> _hp;
        private readonly MutableStat<int> _initSkillGauge;
        private readonly MutableStat<float> _counterAttack;
        private readonly MutableStat<float> _dodge;
        private readonly MutableStat<float> _hitChance;
        private readonly MutableStat<float> _shield;

        public FilteredStats(IRobotStats baseStats)
        {
            // Throws before any stat is built, so a constructed instance always has a base.
            if (baseStats == null)
                throw new ArgumentNullException("baseStats");
            _base = baseStats;

            // Combat stats start at the robot's own value with a range of 0 to float.MaxValue.
            _agility = new MutableStat<float>(baseStats.Agility, 0f, float.MaxValue);
            _attack = new MutableStat<float>(baseStats.Attack, 0f, float.MaxValue);
            _attackRange = new MutableStat<int>(baseStats.AttackRange, 0, int.MaxValue);
            _defense = new MutableStat<float>(baseStats.Defense, 0f, float.MaxValue);
            // Critical rate alone gets the range 0 to 1.
            _criticalRate = new MutableStat<float>(baseStats.CriticalRate, 0f, 1f);
            _criticalMultiplier = new MutableStat<float>(baseStats.CriticalMultiplier, 0f, float.MaxValue);
            _mobility = new MutableStat<int>(baseStats.Mobility, 0, int.MaxValue);
            _hp = new MutableStat<float>(baseStats.Hp, 0f, float.MaxValue);
            _initSkillGauge = new MutableStat<int>(baseStats.InitSkillGauge, 0, int.MaxValue);
            // These three are not on IRobotStats. Their range is symmetric, so filters can take
            // them below 0.
            _counterAttack = new MutableStat<float>(0f, -float.MaxValue, float.MaxValue);
            _dodge = new MutableStat<float>(0f, -float.MaxValue, float.MaxValue);
            _hitChance = new MutableStat<float>(0f, -float.MaxValue, float.MaxValue);
            _shield = new MutableStat<float>(baseStats.Shield, 0f, float.MaxValue);

            // Runs last because Watch needs every stat field already set.
            Subscribe();
        }

        /// <summary>
        /// Copy constructor for Clone: the stats get their own filter lists, holding the same
        /// filters, and no Changed handlers.
        /// </summary>
        private FilteredStats(FilteredStats other)
        {
            _base = other._base;
            // MutableStat.Clone returns object, hence each cast.
            _agility = (MutableStat<float>)other._agility.Clone();
            _attack = (MutableStat<float>)other._attack.Clone();
            _attackRange = (MutableStat<int>)other._attackRange.Clone();
            _defense = (MutableStat<float>)other._defense.Clone();
            _criticalRate = (MutableStat<float>)other._criticalRate.Clone();
            _criticalMultiplier = (MutableStat<float>)other._criticalMultiplier.Clone();
            _mobility = (MutableStat<int>)other._mobility.Clone();
            _hp = (MutableStat<float>)other._hp.Clone();
            _initSkillGauge = (MutableStat<int>)other._initSkillGauge.Clone();
            _counterAttack = (MutableStat<float>)other._counterAttack.Clone();
            _dodge = (MutableStat<float>)other._dodge.Clone();
            _hitChance = (MutableStat<float>)other._hitChance.Clone();
            _shield = (MutableStat<float>)other._shield.Clone();

            // Hooks the copy's own stats, so filter changes on them raise this copy's Changed
            // rather than the original's.
            Subscribe();
        }

        /// <summary>
        /// Raised when a filter is added or removed, with the stat's value before and after;
        /// isExpiration is set for a removal.
        /// </summary>
        public event Action<StatChange> Changed;

        /// <summary>
        /// The robot's own stats.
        /// </summary>
        public IRobotStats BaseStats { get { return _base; } }

        /// <summary>
        /// Returns object to fit the cloning contract, so callers cast back to FilteredStats.
        /// </summary>
        public object Clone()
        {
            return new FilteredStats(this);
        }

        #region IFilteredStats

        /// <summary>
        /// Return the held MutableStat objects themselves, not copies, so work done through them
        /// changes this instance's values.
        /// </summary>
        public IMutableStat<float> AgilityStat { get { return _agility; } }
        public IMutableStat<float> AttackStat { get { return _attack; } }
        public IMutableStat<int> AttackRangeStat { get { return _attackRange; } }
        public IMutableStat<float> DefenseStat { get { return _defense; } }
        public IMutableStat<float> CriticalRateStat { get { return _criticalRate; } }
        public IMutableStat<float> CriticalMultiplierStat { get { return _criticalMultiplier; } }
        public IMutableStat<int> MobilityStat { get { return _mobility; } }
        public IMutableStat<float> HpStat { get { return _hp; } }
        public IMutableStat<int> InitSkillGaugeStat { get { return _initSkillGauge; } }
        public IMutableStat<float> CounterAttackStat { get { return _counterAttack; } }
        public IMutableStat<float> DodgeStat { get { return _dodge; } }
        public IMutableStat<float> HitChanceStat { get { return _hitChance; } }
        public IMutableStat<float> ShieldStat { get { return _shield; } }

        #endregion

        #region IRobotStats

        /// <summary>
        /// Pass-throughs to the base, never affected by filters.
        /// </summary>
        public int RobotID { get { return _base.RobotID; } }
        public int AssetFamilyId { get { return _base.AssetFamilyId; } }
        public string Name { get { return _base.Name; } }
        public int Grade { get { return _base.Grade; } }
        public int Level { get { return _base.Level; } }
        public int LevelMax { get { return _base.LevelMax; } }
        public RobotAffinity Affinity { get { return _base.Affinity; } }

        /// <summary>
        /// Rounded up, like the remaining health, so full health reads as Hp.
        /// </summary>
        public int Hp { get { return Mathf.CeilToInt(_hp.Value); } }

        /// <summary>
        /// Filtered values; range, mobility and skill gauge stay ints.
        /// </summary>
        public float Agility { get { return _agility.Value; } }
        public float Defense { get { return _defense.Value; } }
        public float Attack { get { return _attack.Value; } }
        public int AttackRange { get { return _attackRange.Value; } }
        public float CriticalRate { get { return _criticalRate.Value; } }
        public float CriticalMultiplier { get { return _criticalMultiplier.Value; } }
        public float Shield { get { return _shield.Value; } }
        public int Mobility { get { return _mobility.Value; } }
        public int InitSkillGauge { get { return _initSkillGauge.Value; } }
        /// <summary>
        /// Visuals and skills come straight from the base.
        /// </summary>
        public string AttackFXPreset { get { return _base.AttackFXPreset; } }
        public string AttackImpactFXPreset { get { return _base.AttackImpactFXPreset; } }
        public string RangedProjectilePrefab { get { return _base.RangedProjectilePrefab; } }
        public string RangedProjectileFXPreset { get { return _base.RangedProjectileFXPreset; } }
        public bool Flying { get { return _base.Flying; } }
        public RobotAttackSkillModel AttackSkill { get { return _base.AttackSkill; } }
        public IEnumerable<RobotSkillModel> RobotSkills { get { return _base.RobotSkills; } }
        public IEnumerable<PilotSkillModel> PilotSkills { get { return _base.PilotSkills; } }

        #endregion

        /// <summary>
        /// Covers all 13 stats. A new stat needs a Watch call here and a Clone line in the copy
        /// constructor, or its changes go unreported and the clone's readonly field stays null.
        /// </summary>
        private void Subscribe()
        {
            Watch(_agility, StatType.Agility);
            Watch(_attack, StatType.Attack);
            Watch(_attackRange, StatType.AttackRange);
            Watch(_defense, StatType.Defense);
            Watch(_criticalRate, StatType.CriticalRate);
            Watch(_criticalMultiplier, StatType.CriticalMultiplier);
            Watch(_mobility, StatType.Mobility);
            Watch(_hp, StatType.Hp);
            Watch(_initSkillGauge, StatType.InitSkillGauge);
            Watch(_counterAttack, StatType.CounterAttack);
            Watch(_dodge, StatType.Dodge);
            Watch(_hitChance, StatType.HitChance);
            Watch(_shield, StatType.Shield);
        }

        private void Watch(MutableStat<float> stat, StatType type)
        {
            // The lambda captures stat and type. When previous is null, current takes its place,
            // so both values come from the same Filter arguments. The removed flag becomes
            // isExpiration.
            stat.Filters.Changed += (sequence, previous, current, removed) =>
                RaiseChanged(type, sequence.Filter(previous ?? current, stat.BaseValue), sequence.Filter(current, stat.BaseValue), removed);
        }

        /// <summary>
        /// Duplicates the float overload because MutableStat&lt;int&gt; and
        /// MutableStat&lt;float&gt; are unrelated types for this parameter.
        /// </summary>
        private void Watch(MutableStat<int> stat, StatType type)
        {
            stat.Filters.Changed += (sequence, previous, current, removed) =>
                RaiseChanged(type, sequence.Filter(previous ?? current, stat.BaseValue), sequence.Filter(current, stat.BaseValue), removed);
        }

        private void RaiseChanged(StatType type, float previous, float current, bool isExpiration)
        {
            // With no listeners, returns before any StatChange is built.
            if (Changed == null)
                return;
            Changed(new StatChange { stat = type, previous = previous, current = current, isExpiration = isExpiration });
        }

        public override string ToString()
        {
            // For example, name "Rex", level 5, Hp 100, Attack 12.5, Defense 8 and Agility 3 give
            // "Rex Lv5 HP 100 ATK 12.5 DEF 8 AGI 3", with Hp already rounded up.
            return string.Format("{0} Lv{1} HP {2} ATK {3} DEF {4} AGI {5}", Name, Level, Hp, Attack, Defense, Agility);
        }
    }
}
