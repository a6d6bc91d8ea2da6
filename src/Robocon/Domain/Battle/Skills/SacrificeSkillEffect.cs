/*
 * Damages the caster itself by a percentage from the damage calculator, using the same "dmgPct"
 * key as percentage damage. Applying has no dodge or probability check. It computes the damage
 * against Source, applies it, expires and plays FX on the source. The damage record is kept in
 * DamageInfo, carried over by CopyPrimitive and cleared on dispose.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;

#pragma warning disable 1591
namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class SacrificeSkillEffect : InstantSkillEffectBase
	{
		readonly float _healthPercent;

		public IDamageInfo DamageInfo { get; private set; }


		public SacrificeSkillEffect( ISkill skill, SkillEffectModel model, float healthPercent )
			: base( skill, model )
		{
			_healthPercent = healthPercent;
		}


		SacrificeSkillEffect( SacrificeSkillEffect other )
			: base( other )
		{
			_healthPercent = other._healthPercent;
		}


		public override object Clone()
		{
			return new SacrificeSkillEffect( this );
		}


		override protected void CopyPrimitive( SkillEffectBase from )
		{
			var skillEffect = from as SacrificeSkillEffect;
			if ( skillEffect == null ) throw new InvalidOperationException( "Can't copy from a non SacrificeSkillEffect!" );

			DamageInfo = skillEffect.DamageInfo;
		}


		override protected void DisposePrimitive()
		{
			DamageInfo = null;
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			// Unlike percentage damage, Source is the participant damaged here and the flag pair
			// is true, false. GrantDamage is not called, because the source hurts itself.
			DamageInfo = Simulation.DamageCalculator.ComputePercentageSkillDamage( this, _healthPercent, Source, HitInfo, true, false );
			Source.ReceiveDamage( DamageInfo );
			Expire();

			PlayFX( "_apply", Source, callback );
			// Returns true in every case, so this apply never reports a failure.
			return true;
		}


		public class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.Sacrifice ) throw new InvalidOperationException( "Invalid type!" );

				var damagePercentage = 0f;
				// This reads the same "dmgPct" key as PercentageDamageSkillEffect, so one data
				// column serves both effects.
				if ( !SkillEffectBase.Factory.GetParameter( level, model, PercentageDamageSkillEffect.KEY_DAMAGE_PERCENT, ref damagePercentage ) )
				{
					damagePercentage = 0f;
				}
				return new SacrificeSkillEffect( skill, model, damagePercentage );
			}
		}
	}
#pragma warning restore 1591
}
