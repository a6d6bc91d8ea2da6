/*
 * Rates a robot, with or without a pilot, as single numbers for comparing units. The attack side
 * multiplies the chance to attack, the attack coefficient, the attack stat, the expected hit rate
 * and the average critical multiplier. The defensive side is HP plus weighted defense divided by
 * the defense coefficient, unless a robot status supplies current HP. TotalStrength blends the two
 * using weights read from KeyValue on every access.
 */
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Domain.Battle.Stats;
using ThriftMasterData;
using System;

namespace BridaFen.Robocon.Domain.Model
{
	public class Unit
	{
		private IFilteredStats _stats;
		private double _attackCoef;
		private double _defenseCoef;
		private RobotInfo _robotStatus;

		/// <summary>
		/// A null pilot gives stats for the robot alone. Without coefficients the unit is rated
		/// against a neutral enemy, and without a status at full health.
		/// </summary>
		public Unit(GamerRobot r, GamerPilot p, double attackCoef = 1, double defenseCoef = 1, RobotInfo robotStatus = null)
		{
			Pilot = p;
			Robot = r;
			CompletePilot pilot = null;
			if (p != null) {
				pilot = new CompletePilot (p);
			}
			_stats = PilotStatHelper.GetRobotPlusPilotStats (r, pilot);
			_attackCoef = attackCoef;
			_defenseCoef = defenseCoef;
			_robotStatus = robotStatus;
		}

		/// <summary>
		/// This constructor takes prepared stats and leaves Robot and Pilot null.
		/// </summary>
		public Unit(IFilteredStats stats, double attackCoef, double defenseCoef, RobotInfo robotStatus)
		{
			_stats = stats;
			_attackCoef = attackCoef;
			_defenseCoef = defenseCoef;
			_robotStatus = robotStatus;
		}

		public GamerRobot Robot { get; private set; }
		public GamerPilot Pilot { get; private set; }

		public double AttackChance
		{
			get
			{
				// Takes the square root of (Mobility + AttackRange) * Agility / 10000. For
				// example, mobility 30, range 20 and agility 200 give sqrt(10000 / 10000) = 1.
				return Math.Sqrt (((_stats.Mobility + _stats.AttackRange) * _stats.Agility) / 10000f);
			}
		}

		public double ExpectedHitRate
		{
			get
			{
				// The hit rate grows with the square root of agility relative to the configured
				// average and is capped at 1.
				return Math.Min (KeyValue.GetFloatValue("base_hit_rate") + KeyValue.GetFloatValue("add_hit_rate") * Math.Sqrt (_stats.Agility / KeyValue.GetFloatValue("agi_avg")), 1f);
			}
		}

		public double CriticalCoefficient
		{
			get
			{
				// Gives the average damage multiplier per hit. A rate of 0.2 with a multiplier of
				// 1.5 gives 1 + 0.2 * 0.5 = 1.1.
				return 1f + _stats.CriticalRate * (_stats.CriticalMultiplier - 1f);
			}
		}

		public double EffectiveAttack
		{
			get
			{
				return AttackChance * _attackCoef * _stats.Attack * ExpectedHitRate * CriticalCoefficient;
			}
		}

		public double EffectiveHp
		{
			get
			{
				if (_robotStatus == null)
				{
					// Current HP from a status replaces this formula entirely, and defense and the
					// defense coefficient are then ignored.
					return (_stats.Hp + (_stats.Defense * KeyValue.GetFloatValue ("exp_def_num"))) / _defenseCoef;
				} else
				{
					return _robotStatus.HP;
				}
			}
		}

		public double TotalStrength
		{
			get
			{
				return EffectiveAttack * KeyValue.GetFloatValue ("atk_weight") + EffectiveHp * KeyValue.GetFloatValue ("hp_weight");
			}
		}

		public double Mobility
		{
			get
			{
				return _stats.Mobility + _stats.AttackRange;
			}
		}
	}

}
