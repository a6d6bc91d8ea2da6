/*
 * A one-shot damage effect that the target can dodge. Its factory reads a flat attack value from
 * the "atk" parameter, defaulting to 0. On apply, a successful dodge returns false with no damage.
 * Otherwise, damage is computed, applied to the target and credited to the source, the effect
 * expires at once, and then the FX plays.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Battle.Characters;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class DamageSkillEffect : DodgeableSkillEffectBase
	{
		public const string KEY_ATTACK_DAMAGE = "atk";

		private readonly float _attackDamage;

		public DamageSkillEffect(ISkill skill, SkillEffectModel model, float attackDamage)
			: base(skill, model)
		{
			_attackDamage = attackDamage;
		}

		protected DamageSkillEffect(DamageSkillEffect other) : base(other)
		{
			_attackDamage = other._attackDamage;
		}

		public IDamageInfo DamageInfo { get; private set; }

		public override Object Clone()
		{
			return new DamageSkillEffect(this);
		}

		protected override void CopyPrimitive(SkillEffectBase from)
		{
			var typedFrom = from as DamageSkillEffect;
			if (typedFrom == null)
				throw new InvalidOperationException("Can't copy from a non DamageSkillEffect!");
			DamageInfo = typedFrom.DamageInfo;
		}

		protected override void DisposePrimitive()
		{
			DamageInfo = null;
		}

		protected override bool ApplyPrimitive(Action callback)
		{
			if (CheckDodge())
				return false;

			DamageInfo = Simulation.DamageCalculator.ComputeDamage(Source, Target, _attackDamage, this, HitInfo, false, false);
			Target.ReceiveDamage(DamageInfo);
			Source.GrantDamage(DamageInfo);
			// Expires before the FX plays, so the effect ends in the same step that dealt its
			// damage.
			Expire();
			PlayFX(SkillEffectModel.APPLY_FX, Target, callback);
			
			return true;
		}

		public class Factory : ISkillEffectFactoryMethod
		{
			public Factory()
			{
			}

			/// <summary>
			/// Public and static so that other code can read the same "atk" value; a missing
			/// parameter yields 0.
			/// </summary>
			public static void GetDamageParameters(int level, SkillEffectModel model, out float attackDam)
			{
				attackDam = new float();
				if (!SkillEffectBase.Factory.GetParameter(level, model, KEY_ATTACK_DAMAGE, ref attackDam))
					attackDam = 0f;
			}


			public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
			{
				if (model.type != SkillEffectType.Damage)
					throw new InvalidOperationException("Invalid type!");

				float attackDam;
				GetDamageParameters(level, model, out attackDam);

				return new DamageSkillEffect(skill, model, attackDam);
			}
		}
	}
}
