/*
 * Deals percentage-based damage through the simulation's damage calculator unless the target
 * dodges. The factory reads "dmgPct" for the level. Applying stores the result in DamageInfo,
 * applies it to the target, credits it to the source and expires at once. CopyPrimitive carries
 * DamageInfo over and disposal clears it. Subclasses read it after a successful apply.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using UnityEngine;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class PercentageDamageSkillEffect : DodgeableSkillEffectBase
	{
		/// <summary>
		/// This key is shared with the sacrifice and percentage life-steal factories, so all of
		/// them read the same parameter.
		/// </summary>
		public const string KEY_DAMAGE_PERCENT = "dmgPct";

		readonly float _damagePercentage;

		public IDamageInfo DamageInfo { get; private set; }


		public PercentageDamageSkillEffect( ISkill skill, SkillEffectModel model, float damagePercentage )
			: base( skill, model )
		{
			_damagePercentage = damagePercentage;
		}


		/// <summary>
		/// Protected so that subclass copy constructors can chain to it.
		/// </summary>
		protected PercentageDamageSkillEffect( PercentageDamageSkillEffect other )
			: base( other )
		{
			_damagePercentage = other._damagePercentage;
		}


		public override object Clone()
		{
			return new PercentageDamageSkillEffect( this );
		}

		override protected void CopyPrimitive( SkillEffectBase from )
		{
			var skillEffect = from as PercentageDamageSkillEffect;
			// The copy source must be this type or a subclass; any other effect type throws.
			if ( skillEffect == null ) throw new InvalidOperationException( "Can't copy from a non PercentageDamageSkillEffect!" );

			DamageInfo = skillEffect.DamageInfo;
		}


		override protected void DisposePrimitive()
		{
			DamageInfo = null;
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			// A dodge returns false before any damage or expiry, and DamageInfo is left as it was.
			if ( CheckDodge() ) return false;

			// Here the two flags are false, true; the sacrifice effect passes true, false and
			// targets the source instead.
			DamageInfo = Simulation.DamageCalculator.ComputePercentageSkillDamage( this, _damagePercentage, Target, HitInfo, false, true );
			Target.ReceiveDamage( DamageInfo );
			Source.GrantDamage( DamageInfo );

			Expire();

			PlayFX( "_apply", Target, callback );
			return true;
		}


		public class Factory : ISkillEffectFactoryMethod
		{
			/// <summary>
			/// Static so other factories can reuse it; the value is 0 when the key is missing for
			/// the level.
			/// </summary>
			public static void GetDamageParameters( int level, SkillEffectModel model, out float damagePercentage )
			{
				damagePercentage = 0f;
				if ( !SkillEffectBase.Factory.GetParameter( level, model, KEY_DAMAGE_PERCENT, ref damagePercentage ) )
				{
					damagePercentage = 0f;
				}
			}

			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.PercentageDamage ) throw new InvalidOperationException( "Invalid type!" );

				float damagePercentage;
				GetDamageParameters( level, model, out damagePercentage );

				return new PercentageDamageSkillEffect( skill, model, damagePercentage );
			}
		}
	}
}
