/*
 * Deals percentage-based damage when applied and again on each tick, at most once per turn number
 * of the source. Applying first rolls probability and does nothing on failure. Each hit computes
 * damage through the simulation's damage calculator, applies it to the target, credits the source,
 * and plays the apply or tick FX.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class DamageOverTimeSkillEffect : DurationSkillEffectBase
	{
		private readonly float _damagePercentage;

		/// <summary>
		/// Starts at -1 so the first hit is not mistaken for one already dealt this turn.
		/// </summary>
		public float LastTickedTurn { get; private set; }
		public IDamageInfo DamageInfo { get; private set; }

		public DamageOverTimeSkillEffect(ISkill skill, SkillEffectModel model,
			float minProbability, float successLevel, int maxLevel, int duration, 
			float damagePercentage)
			: base(skill, model, minProbability, successLevel, maxLevel, duration, false)
		{
			_damagePercentage = damagePercentage;
			LastTickedTurn = -1;
		}

		/// <summary>
		/// The copy constructor copies the turn marker but not DamageInfo; CopyPrimitive carries
		/// both.
		/// </summary>
		private DamageOverTimeSkillEffect(DamageOverTimeSkillEffect other) : base(other)
		{
			_damagePercentage = other._damagePercentage;
			LastTickedTurn = other.LastTickedTurn;
		}

		public override Object Clone()
		{
			return new DamageOverTimeSkillEffect(this);
		}

		protected override void CopyPrimitive(SkillEffectBase from)
		{
			var typedFrom = from as DamageOverTimeSkillEffect;
			if (typedFrom == null)
				throw new InvalidOperationException("Can't copy from a non DamageOverTimeSkillEffect!");
			DamageInfo = typedFrom.DamageInfo;
			LastTickedTurn = typedFrom.LastTickedTurn;
		}

		protected override void DisposePrimitive()
		{
			DamageInfo = null;
		}

		protected override bool ApplyPrimitive(Action callback)
		{
			if (!CheckProbability())
				return false;
			TickDamage(SkillEffectModel.APPLY_FX, callback);
			return true;
		}

		protected override void TickPrimitive()
		{
			TickDamage(SkillEffectModel.TICK_FX);
		}

		/// <summary>
		/// If damage was already dealt on the source's current turn, the callback is still invoked
		/// so the caller can continue, but no damage or FX happens. For example, applying on turn 3
		/// and then ticking on turn 3 deals damage once.
		/// </summary>
		public void TickDamage(string fx, Action callback = null)
		{
			if (LastTickedTurn == Source.Turn.LastTurnNumber)
			{
				if (callback != null) callback();
				return;
			}
			// Recorded before damage is dealt, so any re-entry during this turn hits the guard
			// above.
			LastTickedTurn = Source.Turn.LastTurnNumber;
			
			DamageInfo = Source.Simulation.DamageCalculator.ComputePercentageSkillDamage(this, _damagePercentage, Target, HitInfo, false, true);
			Target.ReceiveDamage(DamageInfo);
			Source.GrantDamage(DamageInfo);
			
			PlayFX(fx, Target, callback);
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
				if (model.type != SkillEffectType.DamageOverTime)
					throw new InvalidOperationException("Invalid type!");

				var duration = DurationSkillEffectBase.Factory.GetDuration(level, model, 0);
				var minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability(level, model, 1f);
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel(level, model, _maxLevel);
				var damagePercentage = 0f;
				// A missing "dmgPct" parameter leaves the effect dealing a zero percentage.
				if (!SkillEffectBase.Factory.GetParameter(level, model, "dmgPct", ref damagePercentage))
					damagePercentage = 0f;

				return new DamageOverTimeSkillEffect(skill, model, minProbability, successLevel, _maxLevel, duration, damagePercentage);
			}
		}
	}
}
