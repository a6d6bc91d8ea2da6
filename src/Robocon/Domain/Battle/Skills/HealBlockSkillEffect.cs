/*
 * A heal-block effect that lasts for a duration and has no behaviour beyond the base class. Its
 * factory accepts only the HealBlock type and reads the duration, minimum probability and success
 * level for the given level.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Characters;
using BridaFen.Robocon.Domain.Battle.Skills.Internal;
using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class HealBlockSkillEffect : DurationSkillEffectBase
	{
		public HealBlockSkillEffect(ISkill skill, SkillEffectModel model,
			float minProbability, float successLevel, int maxLevel, int duration)
			: base(skill, model, minProbability, successLevel, maxLevel, duration, false)
		{
		}

		private HealBlockSkillEffect(HealBlockSkillEffect other) : base(other)
		{
		}

		public override Object Clone()
		{
			return new HealBlockSkillEffect(this);
		}

		public class Factory : ISkillEffectFactoryMethod
		{
			private readonly int _maxLevel;

			public Factory(int maxLevel)
			{
				_maxLevel = maxLevel;
			}

			public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
			{
				if (model.type != SkillEffectType.HealBlock)
					throw new InvalidOperationException("Invalid type!");

				var duration = DurationSkillEffectBase.Factory.GetDuration(level, model, 0);
				var minProbability = ProbabilitySkillEffectBase.Factory.GetMinProbability(level, model, 1f);
				var successLevel = ProbabilitySkillEffectBase.Factory.GetSuccessLevel(level, model, _maxLevel);

				// The base receives false as its last argument, as with the charm and
				// damage-over-time effects.
				return new HealBlockSkillEffect(skill, model, minProbability, successLevel, _maxLevel, duration);
			}
		}
	}
}
