/*
 * Heals a flat amount once. The factory reads "hp" for the level, using 0 if it is absent.
 * Applying heals the target and expires the effect unless heals are blocked.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class HealSkillEffect : InstantSkillEffectBase
	{
		readonly int _hp;


		public HealSkillEffect( ISkill skill, SkillEffectModel model, int hp )
			: base( skill, model )
		{
			_hp = hp;
		}


		HealSkillEffect( HealSkillEffect other )
			: base( other )
		{
			_hp = other._hp;
		}


		public override object Clone()
		{
			return new HealSkillEffect( this );
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			// Returning false here skips the expiry, the heal and the FX.
			if ( SkillEffectChecker.IsHealBlocked( Target ) ) return false;

			Expire();

			Target.ReceiveHeal( _hp );

			PlayFX( "_apply", Target, callback );
			return true;
		}


		public new class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.Heal ) throw new InvalidOperationException( "Invalid type!" );

				var hp = 0f;
				if ( !SkillEffectBase.Factory.GetParameter( level, model, "hp", ref hp ) )
				{
					hp = 0.0f;
				}

				// The float parameter is truncated toward zero, so 12.9 heals 12.
				return new HealSkillEffect( skill, model, (int)hp );
			}
		}
	}
}
