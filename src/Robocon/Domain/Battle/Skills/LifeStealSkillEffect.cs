/*
 * A damage effect that heals its source, when the effect is removed, by the total damage it dealt.
 * The damage comes from DamageSkillEffect's parameters. If the source is heal-blocked, the heal
 * and the optional "healFX" effect are skipped, but the base removal runs either way.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class LifeStealSkillEffect : DamageSkillEffect
	{
		readonly string _healFX;


		public LifeStealSkillEffect( ISkill skill, SkillEffectModel model, float attackDam, string healFX )
			: base( skill, model, attackDam )
		{
			_healFX = healFX;
		}


		LifeStealSkillEffect( LifeStealSkillEffect other )
			: base( other )
		{
			_healFX = other._healFX;
		}


		public override object Clone()
		{
			return new LifeStealSkillEffect( this );
		}


		override protected void RemovePrimitive()
		{
			if ( !SkillEffectChecker.IsHealBlocked( Source ) )
			{
				// The heal uses the damage record kept by the base damage step. Example: a hit
				// totalling 120 restores 120.
				Source.ReceiveHeal( DamageInfo.GetTotalDamage() );
				PlayFX( _healFX, Source );
			}

			base.RemovePrimitive();
		}


		new public class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.LifeSteal ) throw new InvalidOperationException( "Invalid type!" );

				var attackDam = 0f;
				DamageSkillEffect.Factory.GetDamageParameters( level, model, out attackDam );

				var healFX = (string)null;
				// healFX is read without a level, so one FX name serves every level; it stays null
				// when absent.
				if ( !SkillEffectBase.Factory.GetParameter( model, "healFX", ref healFX ) )
				{
					healFX = null;
				}

				return new LifeStealSkillEffect( skill, model, attackDam, healFX );
			}
		}
	}
}
