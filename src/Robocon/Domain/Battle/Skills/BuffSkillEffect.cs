/*
 * Builds and applies the stat changes for buff, debuff and shield effects. The nested Factory
 * reads per-level parameters into a BuffStats. Percentage keys become multipliers (1 + value), the
 * other keys stay additive, and keys that are absent stay null. On apply, each non-null stat
 * becomes a filter added to the matching stat of the target. The same filter instances are kept in
 * fields so that removal takes out exactly what was added. Only debuffs roll a probability check
 * before applying.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Characters;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class BuffSkillEffect : DurationSkillEffectBase
	{
		/// <summary>
		/// Per-stat modifiers read once from the model; a null entry means that stat is left
		/// untouched by this effect.
		/// </summary>
		public class BuffStats
		{
			public float? hp;
			public float? criticalRate;
			public float? criticalMult;
			public float? agility;
			public float? attack;
			public int? attackRange;
			public float? defense;
			public int? mobility;
			public float? shield;
			public float? counterAttack;
			public float? dodge;
			public float? hitChance;

			public BuffStats()
			{
			}

			/// <summary>
			/// Stats read with ReadMultBuff (hp, agility, attack, defense) become multipliers, and
			/// all others are additive deltas taken as written.
			/// </summary>
			public BuffStats(int level, SkillEffectModel model) : this()
			{
				hp = ReadMultBuff(level, model, "hpPct");
				criticalRate = ReadAddBuff(level, model, "CritRate");
				criticalMult = ReadAddBuff(level, model, "CritMult");
				agility = ReadMultBuff(level, model, "AgilityPct");
				attack = ReadMultBuff(level, model, "AtkPct");
				// The float-to-int cast truncates toward zero, so a parameter of 1.9 gives +1
				// range; a missing parameter stays null through the cast.
				attackRange = (int?) ReadAddBuff(level, model, "attackRange");
				defense = ReadMultBuff(level, model, "DefPct");
				mobility = (int?) ReadAddBuff(level, model, "mobility");
				shield = ReadAddBuff(level, model, "shield");
				counterAttack = ReadAddBuff(level, model, "counterAttack");
				dodge = ReadAddBuff(level, model, "DodgeRate");
				hitChance = ReadAddBuff(level, model, "HitRate");
			}

			/// <summary>
			/// Converts a percentage delta into a multiplier: 0.2 gives 1.2 and -0.3 gives 0.7; a
			/// missing parameter gives null rather than 1.
			/// </summary>
			private static float? ReadMultBuff(int level, SkillEffectModel model, string name)
			{
				var value = 0f;
				if (!SkillEffectBase.Factory.GetParameter(level, model, name, ref value))
					return default(float?);
				return 1 + value;
			}

			private static float? ReadAddBuff(int level, SkillEffectModel model, string name)
			{
				var value = 0f;
				if (!SkillEffectBase.Factory.GetParameter(level, model, name, ref value))
					return default(float?);
				return value;
			}
		}

		/// <summary>
		/// Set once at construction and shared by reference with every clone made through the copy
		/// constructor.
		/// </summary>
		private readonly BuffStats _buffStats;

		/// <summary>
		/// Each field holds the exact filter instance added to the target's stat, so
		/// RemovePrimitive can remove that instance; it is null when the stat is not modified.
		/// </summary>
		private IStatFilter<float> _hpFilter;
		private IStatFilter<float> _criticalRateFilter;
		private IStatFilter<float> _criticalMultFilter;
		private IStatFilter<float> _agilityFilter;
		private IStatFilter<float> _attackFilter;
		private IStatFilter<int> _attackRangeFilter;
		private IStatFilter<float> _defenseFilter;
		private IStatFilter<int> _mobilityFilter;
		private IStatFilter<float> _shieldFilter;
		private IStatFilter<float> _counterAttackFilter;
		private IStatFilter<float> _dodgeFilter;
		private IStatFilter<float> _hitChanceFilter;

		/// <summary>
		/// True only when the factory built a Debuff; buffs and shields skip the probability roll.
		/// </summary>
		private readonly bool _checkProbability;

		public BuffSkillEffect(ISkill skill, SkillEffectModel model,
			float minProbability, float successLevel, int maxLevel, int duration,
			BuffStats buffStats, bool checkProbability)
			: base(skill, model, minProbability, successLevel, maxLevel, duration, true)
		{
			_buffStats = buffStats;
			_checkProbability = checkProbability;
		}

		/// <summary>
		/// Copies only the configuration; the filter fields are filled later by CopyPrimitive, not
		/// here.
		/// </summary>
		private BuffSkillEffect(BuffSkillEffect other) : base(other)
		{
			_buffStats = other._buffStats;
			_checkProbability = other._checkProbability;
		}

		public override Object Clone()
		{
			return new BuffSkillEffect(this);
		}

		/// <summary>
		/// After this copy, both instances refer to the same filter objects, so removing through
		/// either one takes the shared filters off the target.
		/// </summary>
		protected override void CopyPrimitive(SkillEffectBase from)
		{
			var typedFrom = from as BuffSkillEffect;
			if (typedFrom == null)
				throw new InvalidOperationException("Can't copy from a non BuffSkillEffect!");
			_hpFilter = typedFrom._hpFilter;
			_criticalRateFilter = typedFrom._criticalRateFilter;
			_criticalMultFilter = typedFrom._criticalMultFilter;
			_agilityFilter = typedFrom._agilityFilter;
			_attackFilter = typedFrom._attackFilter;
			_attackRangeFilter = typedFrom._attackRangeFilter;
			_defenseFilter = typedFrom._defenseFilter;
			_mobilityFilter = typedFrom._mobilityFilter;
			_shieldFilter = typedFrom._shieldFilter;
			_counterAttackFilter = typedFrom._counterAttackFilter;
			_dodgeFilter = typedFrom._dodgeFilter;
			_hitChanceFilter = typedFrom._hitChanceFilter;
		}

		protected override void DisposePrimitive()
		{
			_hpFilter = null;
			_criticalRateFilter = null;
			_criticalMultFilter = null;
			_agilityFilter = null;
			_attackFilter = null;
			_attackRangeFilter = null;
			_defenseFilter = null;
			_mobilityFilter = null;
			_shieldFilter = null;
			_counterAttackFilter = null;
			_dodgeFilter = null;
			_hitChanceFilter = null;
		}

		/// <summary>
		/// Returning null for a missing value is what lets ApplyPrimitive skip stats this effect
		/// does not touch.
		/// </summary>
		private static IStatFilter<float> CreateAddFilter(float? value)
		{
			if (!value.HasValue)
				return null;
			return new AddFloatStatFilter(value.Value);
		}

		private static IStatFilter<int> CreateAddFilter(int? value)
		{
			if (!value.HasValue)
				return null;
			return new AddIntStatFilter(value.Value);
		}

		private static IStatFilter<float> CreateMultFilter(float? value)
		{
			if (!value.HasValue)
				return null;
			return new MultStatFilter(value.Value);
		}

		/// <summary>
		/// On a failed roll, returns false before any filter is created or FX played, so the
		/// target's stats are unchanged.
		/// </summary>
		protected override bool ApplyPrimitive(Action callback)
		{
			if (_checkProbability && !CheckProbability())
				return false;

			// The assignment runs even when the result is null, so each apply overwrites every
			// filter field from _buffStats.
			if (
				(_hpFilter = CreateMultFilter(_buffStats.hp)) !=
				null)
				Target.Stats.HpStat.Filters.Add(_hpFilter);
			if (
				(_criticalRateFilter = CreateAddFilter(_buffStats.criticalRate)) !=
				null)
				Target.Stats.CriticalRateStat.Filters.Add(_criticalRateFilter);
			if (
				(_criticalMultFilter = CreateAddFilter(_buffStats.criticalMult)) !=
				null)
				Target.Stats.CriticalMultiplierStat.Filters.Add(_criticalMultFilter);
			if (
				(_agilityFilter = CreateMultFilter(_buffStats.agility)) !=
				null)
				Target.Stats.AgilityStat.Filters.Add(_agilityFilter);
			if (
				(_attackFilter = CreateMultFilter(_buffStats.attack)) !=
				null)
				Target.Stats.AttackStat.Filters.Add(_attackFilter);
			if (
				(_attackRangeFilter = CreateAddFilter(_buffStats.attackRange)) !=
				null)
				Target.Stats.AttackRangeStat.Filters.Add(_attackRangeFilter);
			if (
				(_defenseFilter = CreateMultFilter(_buffStats.defense)) !=
				null)
				Target.Stats.DefenseStat.Filters.Add(_defenseFilter);
			if (
				(_mobilityFilter = CreateAddFilter(_buffStats.mobility)) !=
				null)
				Target.Stats.MobilityStat.Filters.Add(_mobilityFilter);
			if (
				(_counterAttackFilter = CreateAddFilter(_buffStats.counterAttack)) !=
				null)
				Target.Stats.CounterAttackStat.Filters.Add(_counterAttackFilter);
			if (
				(_dodgeFilter = CreateAddFilter(_buffStats.dodge)) !=
				null)
				Target.Stats.DodgeStat.Filters.Add(_dodgeFilter);
			if (
				(_hitChanceFilter = CreateAddFilter(_buffStats.hitChance)) !=
				null)
				Target.Stats.HitChanceStat.Filters.Add(_hitChanceFilter);
			if (
				(_shieldFilter = CreateAddFilter(_buffStats.shield)) !=
				null)
				Target.Stats.ShieldStat.Filters.Add(_shieldFilter);
			
			// The callback is handed only to the apply FX, so it is reached only on the success
			// path.
			PlayFX(SkillEffectModel.APPLY_FX, Target, callback);
			return true;
		}

		/// <summary>
		/// Removes only the filters that were created; the fields are not cleared here, which
		/// DisposePrimitive does.
		/// </summary>
		protected override void RemovePrimitive()
		{
			if (_hpFilter != null)
				Target.Stats.HpStat.Filters.Remove(_hpFilter);
			if (_criticalRateFilter != null)
				Target.Stats.CriticalRateStat.Filters.Remove(_criticalRateFilter);
			if (_criticalMultFilter != null)
				Target.Stats.CriticalMultiplierStat.Filters.Remove(_criticalMultFilter);
			if (_agilityFilter != null)
				Target.Stats.AgilityStat.Filters.Remove(_agilityFilter);
			if (_attackFilter != null)
				Target.Stats.AttackStat.Filters.Remove(_attackFilter);
			if (_attackRangeFilter != null)
				Target.Stats.AttackRangeStat.Filters.Remove(_attackRangeFilter);
			if (_defenseFilter != null)
				Target.Stats.DefenseStat.Filters.Remove(_defenseFilter);
			if (_mobilityFilter != null)
				Target.Stats.MobilityStat.Filters.Remove(_mobilityFilter);
			if (_counterAttackFilter != null)
				Target.Stats.CounterAttackStat.Filters.Remove(_counterAttackFilter);
			if (_dodgeFilter != null)
				Target.Stats.DodgeStat.Filters.Remove(_dodgeFilter);
			if (_hitChanceFilter != null)
				Target.Stats.HitChanceStat.Filters.Remove(_hitChanceFilter);
			if (_shieldFilter != null)
				Target.Stats.ShieldStat.Filters.Remove(_shieldFilter);

			// The removal FX is played without a completion callback.
			PlayFX(SkillEffectModel.REMOVE_FX, Target, null);
		}

		public class Factory : ISkillEffectFactoryMethod
		{
			private readonly int _maxLevel;

			public Factory(int maxLevel)
			{
				_maxLevel = maxLevel;
			}

			public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
			{
				// Buff, Debuff and Shield all share this class; any other type is rejected.
				if (model.type != SkillEffectType.Buff && model.type != SkillEffectType.Debuff &&
				    model.type != SkillEffectType.Shield)
					throw new InvalidOperationException("Invalid type!");

				// Buff and Shield keep these defaults (certain probability, success level equal to
				// max level); only Debuff reads them from the model.
				var minProbability = 1f;
				var successLevel = (float) _maxLevel;
				var duration = DurationSkillEffectBase.Factory.GetDuration(level, model, 0);
				if (model.type == SkillEffectType.Debuff)
				{
					minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability(level, model, 1f);
					successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel(level, model, _maxLevel);
				}

				var buffStats = new BuffStats(level, model);

				// The last argument enables the probability check for Debuff alone.
				return new BuffSkillEffect(skill, model, minProbability, successLevel, _maxLevel, duration,
					buffStats, model.type == SkillEffectType.Debuff);
			}
		}
	}
}
