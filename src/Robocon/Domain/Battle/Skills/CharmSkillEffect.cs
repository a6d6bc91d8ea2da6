/*
 * A charm effect that lasts for a duration and has no behaviour of its own beyond the base class.
 * Its factory accepts only the Charm type and reads the duration, minimum probability and success
 * level for the given level.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Characters;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class CharmSkillEffect : DurationSkillEffectBase
	{
		/// <summary>
		/// The last base argument is false, unlike BuffSkillEffect, which passes true.
		/// </summary>
		public CharmSkillEffect(ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int duration)
			: base(skill, model, minProbability, successLevel, maxLevel, duration, false)
		{
		}

		private CharmSkillEffect(CharmSkillEffect other) : base(other)
		{
		}

		public override Object Clone()
		{
			return new CharmSkillEffect(this);
		}

		public class Factory : ISkillEffectFactoryMethod
		{
			private readonly int _maxLevel;

			public Factory(int maxLevel)
			{
				_maxLevel = maxLevel;
			}

			/// <summary>
			/// Probability values come from the model at the given level, and success level
			/// defaults to the factory's max level.
			/// </summary>
			public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
			{
				if (model.type != SkillEffectType.Charm)
					throw new InvalidOperationException("Invalid type!");

				var duration = DurationSkillEffectBase.Factory.GetDuration(level, model, 0);
				
				var minProbablity = ProbabilitySkillEffectBase.Factory.GetMinProbability(level, model, 1f);
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel(level, model, _maxLevel);

				return new CharmSkillEffect(skill, model, 
					minProbablity, successLevel, _maxLevel, duration);
			}
		}
	}
}
