/*
 * Revives a target that is dying but not yet dead by healing it by a fraction of its Hp stat.
 * IsValidTarget limits the effect to that state. Applying refuses heal-blocked targets and targets
 * standing on a pit. Otherwise it heals, expires and plays FX. The factory sets the fraction to 1
 * when "HpPct" is missing.
 */
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class ResurrectSkillEffect : InstantSkillEffectBase
	{
		readonly float _hpPercent;


		public ResurrectSkillEffect( ISkill skill, SkillEffectModel model, float hpPercent )
			: base( skill, model )
		{
			_hpPercent = hpPercent;
		}


		ResurrectSkillEffect( ResurrectSkillEffect other )
			: base( other )
		{
			_hpPercent = other._hpPercent;
		}


		public override object Clone()
		{
			return new ResurrectSkillEffect( this );
		}


		override protected bool IsValidTarget( IBattleParticipant target )
		{
			// Both flags are checked, so a target that is alive and a target that is already dead
			// are both rejected.
			return !target.IsDead && target.IsDying;
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			if ( SkillEffectChecker.IsHealBlocked( Target ) ) return false;
			CellCoordinates cell = Simulation.Grid.GetCell( Target.GetRef() );
			var cellType = Simulation.Grid.GetCellType( cell );
			// A target on a pit is not revived; returning false means no heal and no expiry.
			if ( cellType == CellType.Pit ) return false;
			// Example: an Hp of 300 at 0.5 restores 150; with the default of 1, it restores the
			// whole Hp value.
			Target.ReceiveHeal( (int)( Target.Stats.Hp * _hpPercent ) );

			Expire();

			PlayFX( "_apply", Target, callback );
			return true;
		}


		public new class Factory : ISkillEffectFactoryMethod
		{
			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.Resurrect ) throw new InvalidOperationException( "Invalid type!" );

				var hpPercent = 1f;
				if ( !SkillEffectBase.Factory.GetParameter( level, model, "HpPct", ref hpPercent ) )
				{
					hpPercent = 1f;
				}

				return new ResurrectSkillEffect( skill, model, hpPercent );
			}
		}
	}
}
