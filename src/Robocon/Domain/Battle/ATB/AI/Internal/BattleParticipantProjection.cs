/*
 * Copies a participant's stats and health and its skill effects so turn actions can be simulated
 * without changing the real participant. Fixed data such as team, slot, skills, turn, pilot and
 * skill gauge is read from the base participant, while health, damage dealt and the skill effect
 * manager are held locally. The constructor clones the stats and takes the health; Setup must then
 * be called to copy the skill effects, and Dispose tears that copy down. Subscribing to events and
 * the lifecycle and component methods of the interface throw NotSupportedException.
 */
using BridaFen.Concurrency;
using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI.Internal
{
	/// <summary>
	/// Represents a battle participant that is being projected into a future state.
	/// </summary>
	/// <remarks>
	/// Currently this just clones part of the necessary state the robots need to make a decision
	/// on the next turn's actions. 
	/// </remarks>
	public class BattleParticipantProjection : IBattleParticipant, IInspectable
	{
		//
		// Fields

		// Observable state

		private readonly IBattleSimulation _simulation;
		/// <summary>
		/// Read for fixed data such as team, slot, skills, turn and skill gauge; health and damage
		/// dealt are tracked separately below.
		/// </summary>
		private readonly IBattleParticipant _baseParticipant;
		/// <summary>
		/// Handed to the SkillEffectManager copy that Setup creates.
		/// </summary>
		private readonly ISkillEffectPool _skillEffectPool;
		/// <summary>
		/// Result of cloning the base participant's stats in the constructor; its Hp filters and Hp
		/// value drive the health properties below.
		/// </summary>
		private readonly FilteredStats _stats;
		/// <summary>
		/// Copy built in Setup, or null when the base participant has no effect manager;
		/// GetComponent returns it for ISkillEffectManager.
		/// </summary>
		private SkillEffectManager _skillEffectManager;
		/// <summary>
		/// Unfiltered health, seeded from the base participant's RemainingHealth and then changed
		/// only through the RemainingHealth setter.
		/// </summary>
		private float _remainingHealth;
		/// <summary>
		/// Damage granted inside the projection only; DamageDealt adds it to the base participant's
		/// total.
		/// </summary>
		private int _damageDealt;

		//
		// IBattleParticipant interface, most methods aren't supported on the projection.

		event Action<int> IBattleParticipant.RemainingHealthChanged { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action IBattleParticipant.Died { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action<IDamageInfo> IBattleParticipant.DamageReceived { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action<IDamageInfo> IBattleParticipant.DamageGranted { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action<int> IBattleParticipant.HealReceived { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action IBattleParticipant.Dodged { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }

		/// <summary>
		/// Subscribing or unsubscribing to any of these events throws, so code that runs against a
		/// projection must not hook participant events.
		/// </summary>
		event Action IBattleParticipant.Countered { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action IBattleParticipant.ComboAttacked { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action<int> IBattleParticipant.DamageDealtChanged { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }
		event Action<int> IBattleParticipant.SkillGaugeChanged { add { throw new NotSupportedException(); } remove { throw new NotSupportedException(); } }

		/// <summary>
		/// Lifecycle and component calls below also throw; a projection is prepared by its
		/// constructor and Setup instead.
		/// </summary>
		void IBattleParticipant.SetupSkills(ISkillFactory skillFactory)
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.Setup(IBattleSimulation simulation, ITurnObject turn, IConcurrencyContext concurrencyContext)
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.Teardown()
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.StartExecution()
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.Pause()
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.UnPause()
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.StopExecution()
		{
			throw new NotSupportedException();
		}

		T IBattleParticipant.AddComponent<T>(T component)
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.RemoveComponent<T>()
		{
			throw new NotSupportedException();
		}

		void IBattleParticipant.ClearComponents()
		{
			throw new NotSupportedException();
		}

		//
		// IBattleParticipant implementation

		/// <inheritdoc />
		public IBattleSimulation Simulation { get { return _simulation; } }

		/// <inheritdoc />
		public IFilteredStats Stats { get { return _stats; } }

		/// <inheritdoc />
		public int TeamID { get { return _baseParticipant.TeamID; } }

		/// <inheritdoc />
		public ITurnObject Turn { get { return _baseParticipant.Turn; } }

		/// <inheritdoc />
		public IConcurrencyContext ConcurrencyContext { get { return null; } }

		/// <inheritdoc />
		public int Slot { get { return _baseParticipant.Slot; } }

		/// <inheritdoc />
		public SkillEffectFlags SkillEffectMask { get { return _baseParticipant.SkillEffectMask; } }

		/// <inheritdoc />
		public IEnumerable<ISkill> Skills { get { return _baseParticipant.Skills; } }

		/// <inheritdoc />
		public IEnumerable<IPilotSkill> PilotSkills { get { return _baseParticipant.PilotSkills; } }

		/// <inheritdoc />
		public IRobotSkill AttackSkill { get { return _baseParticipant.AttackSkill; } }

		/// <inheritdoc />
		public IRobotSkill NormalSkill { get { return _baseParticipant.NormalSkill; } }

		/// <inheritdoc />
		public IRobotSkill SuperSkill { get { return _baseParticipant.SuperSkill; } }

		/// <inheritdoc />
		public ThriftMasterData.Robot Robot { get { return _baseParticipant.Robot; } }

		/// <inheritdoc />
		public CompletePilot Pilot { get { return _baseParticipant.Pilot; } }

		/// <inheritdoc />
		public int OsVersion { get { return _baseParticipant.OsVersion; } }

		/// <inheritdoc />
		public GamerRobot DEPRECATED_Gamer { get { return _baseParticipant.DEPRECATED_Gamer; } }

		/// <inheritdoc />
		public WaveEnemy DEPRECATED_WaveEnemy { get { return _baseParticipant.DEPRECATED_WaveEnemy; } }

		/// <inheritdoc />
		public bool IsPlayerRobot { get { return _baseParticipant.IsPlayerRobot; } }

		/// <inheritdoc />
		public bool IsBoss { get; private set; }

		/// <inheritdoc />
		public int RemainingHealth
		{
			// The stored float goes through the Hp stat's filters and is rounded up, so a filtered
			// 12.2 reads as 13 and any fractional health left keeps IsDead false.
			get { return Mathf.CeilToInt(Stats.HpStat.Filters.Filter(_remainingHealth)); }
			private set 
			{
				// The requested value, the current stored health and the stats go to StatCalc, and
				// its result becomes the stored health; ReceiveDamage and ReceiveHeal both go
				// through here.
				_remainingHealth = StatCalc.CalculateRemainingHealth(Stats, _remainingHealth, value);
			}
		}

		/// <inheritdoc />
		public float RemainingHealthPercentage
		{
			// Returns 0 when max Hp is zero instead of dividing; otherwise 45 remaining of 180 Hp
			// gives 0.25.
			get { return ((IRobotStats)Stats).Hp == 0 ? 0 : (float)RemainingHealth / ((IRobotStats)Stats).Hp; }
		}
		
		/// <inheritdoc />
		public bool IsDying
		{
			// A projection has no dying phase; only IsDead reports its end.
			get { return false; }
		}

		/// <inheritdoc />
		public bool IsDead
		{
			// True once the rounded, filtered health is zero or below.
			get { return RemainingHealth <= 0; }
		}

		/// <inheritdoc />
		public int DamageDealt
		{
			// Base participant's current total plus damage granted within this projection, e.g.
			// 300 plus 40 projected gives 340.
			get { return _baseParticipant.DamageDealt + _damageDealt; }
		}

		/// <inheritdoc />
		public int SkillGauge
		{
			// The gauge is read from the base participant; writing it on a projection throws, so
			// projected actions cannot change it.
			get { return _baseParticipant.SkillGauge; }
			set { throw new NotSupportedException(); }
		}

		/// <inheritdoc />
		public int MaxSkillGauge
		{
			get { return _baseParticipant.MaxSkillGauge; }
		}

		//
		// Methods
		/// <summary>
		/// The constructor.
		/// </summary>
		public BattleParticipantProjection(IBattleSimulation simulation, IBattleParticipant baseParticipant, ISkillEffectPool skillEffectPool)
		{
			_simulation = simulation;
			_baseParticipant = baseParticipant;
			_skillEffectPool = skillEffectPool;
			// The cast requires Clone to return a FilteredStats; any other type throws
			// InvalidCastException here.
			_stats = (FilteredStats)baseParticipant.Stats.Clone();
			// Seeds stored health from the base participant's integer RemainingHealth at
			// construction; later changes to the base are not seen.
			_remainingHealth = _baseParticipant.RemainingHealth;
		}

		/// <summary>
		/// Creates a copy of the skill effect manager.
		/// </summary>
		public void Setup()
		{
			// Effects are copied only when the base participant has an effect manager, and the
			// copy is set up against this projection rather than the base participant.
			var baseSkillEffectManager = _baseParticipant.GetComponent<ISkillEffectManager>();

			if (baseSkillEffectManager != null)
			{
				var effectsCopy = new SkillEffectManager(_skillEffectPool);
				effectsCopy.Setup(this, baseSkillEffectManager.Effects);

				_skillEffectManager = effectsCopy;
			}
			else
			{
				// With no base manager, GetComponent<ISkillEffectManager> returns null for this
				// projection.
				_skillEffectManager = null;
			}
		}

		/// <summary>
		/// Destroys the projection, clears the skill effect manager.
		/// </summary>
		public void Dispose()
		{
			// Only the effect manager copy needs teardown; a second call finds the field null and
			// does nothing.
			if (_skillEffectManager != null)
			{
				_skillEffectManager.Teardown();
				_skillEffectManager = null;
			}
		}

		/// <summary>
		/// Applies damage to the remaining health.
		/// </summary>
		/// <param name="damage">Damage.</param>
		public void ReceiveDamage(IDamageInfo damage)
		{
			// The total damage is subtracted from the rounded health and stored through the
			// setter, e.g. 100 minus 35 requests 65.
			RemainingHealth = RemainingHealth - damage.GetTotalDamage();
		}

		/// <summary>
		/// Applies damage to the damage dealt.
		/// </summary>
		/// <param name="damage">Damage.</param>
		public void GrantDamage(IDamageInfo damage)
		{
			// Only the projection's own counter grows; the base participant's total is left as it
			// is.
			_damageDealt += damage.GetTotalDamage();
		}

		/// <summary>
		/// Applies heal to the remaining health.
		/// </summary>
		/// <param name="hp">Hp.</param>
		public void ReceiveHeal(int hp)
		{
			// The heal is added to the rounded health and stored through the same setter as
			// damage.
			RemainingHealth += hp;
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public void Dodge()
		{
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public void Counter()
		{
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public void RecieveComboAttack()
		{
		}
		
		/// <summary>
		/// Gets the skill effect manager copy; no other component is available.
		/// </summary>
		public T GetComponent<T>() where T : class, IBattleParticipantComponent
		{
			// Only ISkillEffectManager is served, and only as the Setup copy; every other
			// component type yields null rather than a base component.
			if (typeof(T) == typeof(ISkillEffectManager))
				return _skillEffectManager as T;
			return null;
		}
	}
}
