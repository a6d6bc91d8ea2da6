/*
 * After a successful probability roll, plays the stun FX and kills the target outright if it
 * stands on a pit, whether or not it flies. The knockback effect also treats a stunned flier on a
 * pit like a grounded one. The duration, minimum probability and success level come from the
 * factory, which is built with the max level.
 */
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Stats;


namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class StunSkillEffect : DurationSkillEffectBase
	{
		public StunSkillEffect( ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int duration )
			: base( skill, model, minProbability, successLevel, maxLevel, duration )
		{
		}


		StunSkillEffect( StunSkillEffect other )
			: base( other )
		{
		}


		public override object Clone()
		{
			return new StunSkillEffect( this );
		}


		override protected bool ApplyPrimitive( Action callback )
		{
			// A failed roll returns false before any FX or pit damage.
			if ( !CheckProbability() ) return false;

			// The callback goes to PlayFX, so it is not held back until after the pit damage
			// below.
			PlayFX( "_apply", Target, callback );

			CellCoordinates cell = Simulation.Grid.GetCell( Target.GetRef() );
			var cellType = Simulation.Grid.GetCellType( cell );
			if ( cellType == CellType.Pit )
			{
				// This deals damage equal to the Hp stat, the same fatal hit the knockback pit
				// check uses.
				IDamageInfo damage =
				new HardDamageInfo { Damage = Target.Stats.Hp, Target = Target, Source = Source };
				Target.ReceiveDamage( damage );
			}

			return true;
		}


		new public class Factory : ISkillEffectFactoryMethod
		{
			readonly int _maxLevel;


			public Factory( int maxLevel )
			{
				_maxLevel = maxLevel;
			}


			public ISkillEffect Create( ISkill skill, int level, SkillEffectModel model )
			{
				if ( model.type != SkillEffectType.Stun ) throw new InvalidOperationException( "Invalid type!" );

				var duration = DurationSkillEffectBase.Factory.GetDuration( level, model, 0 );
				var minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability( level, model, 1f );
				// The factory's _maxLevel is passed to GetSuccessLevel here and again to the
				// effect itself.
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel( level, model, _maxLevel );
				return new StunSkillEffect( skill, model, minProbability, successLevel, _maxLevel, duration );
			}
		}
	}
}
