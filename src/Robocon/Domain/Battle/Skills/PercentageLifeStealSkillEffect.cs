/*
 * Percentage damage that, on removal, heals the source by the total damage dealt. That total is
 * read from the DamageInfo stored by the base apply. If the source is heal-blocked, only the base
 * removal runs. The factory reuses the base "dmgPct" parsing and adds an optional "healFX" name
 * that does not depend on the level.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;

#pragma warning disable 1591
namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class PercentageLifeStealSkillEffect : PercentageDamageSkillEffect
	{
		readonly string _healFX;

		public PercentageLifeStealSkillEffect( ISkill skill, SkillEffectModel model, float damagePercentage, string healFX )
			: base( skill, model, damagePercentage )
		{
			_healFX = healFX;
		}


		PercentageLifeStealSkillEffect( PercentageLifeStealSkillEffect other )
			: base( other )
		{
			_healFX = other._healFX;
		}


		public override object Clone()
		{
			return new PercentageLifeStealSkillEffect( this );
		}


		override protected void RemovePrimitive()
		{
			if ( !SkillEffectChecker.IsHealBlocked( Source ) )
			{
				// This needs the DamageInfo set by a successful apply; DisposePrimitive sets it to
				// null.
				Source.ReceiveHeal( DamageInfo.GetTotalDamage() );
				PlayFX( _healFX, Source );
			}

			base.RemovePrimitive();
		}


		public new class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.PercentageLifeSteal ) throw new InvalidOperationException( "Invalid type!" );

				float damagePercentage;
				PercentageDamageSkillEffect.Factory.GetDamageParameters( level, model, out damagePercentage );

				var healFX = (string)null;
				// The FX name is read without a level, so every level uses the same name, or none.
				if ( !SkillEffectBase.Factory.GetParameter( model, "healFX", ref healFX ) )
				{
					healFX = null;
				}

				return new PercentageLifeStealSkillEffect( skill, model, damagePercentage, healFX );
			}
		}
	}
#pragma warning restore 1591
}
