/*
 * Holds only its duration and probability values. It overrides no apply, tick or remove step, so
 * all of its behaviour comes from DurationSkillEffectBase. The factory is built with a max level
 * and reads the duration, minimum probability and success level for the skill level.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;

#pragma warning disable 1591
namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class SilenceSkillEffect : DurationSkillEffectBase
	{
		public SilenceSkillEffect( ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int duration )
			: base( skill, model, minProbability, successLevel, maxLevel, duration )
		{
		}


		SilenceSkillEffect( SilenceSkillEffect other )
			: base( other )
		{
		}


		public override object Clone()
		{
			return new SilenceSkillEffect( this );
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
				if ( model.type != SkillEffectType.Silence ) throw new InvalidOperationException( "Invalid type!" );

				var duration = DurationSkillEffectBase.Factory.GetDuration( level, model, 0 );
				var minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability( level, model, 1f );
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel( level, model, _maxLevel );
				// _maxLevel is used both to work out the success level and as the effect's own max
				// level.
				return new SilenceSkillEffect( skill, model, minProbability, successLevel, _maxLevel, duration );
			}
		}
	}
#pragma warning restore 1591
}
