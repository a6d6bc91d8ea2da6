/*
 * Builds a ScoringStrategy from an id, a name, skill-use probabilities and any number of metric
 * and Min/Max pairs.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IScoringStrategyFactory
	{

		ScoringStrategy Create(int id, string name, float[] useSkillProbabilities,
            params KeyValuePair<ScoringMetricType, FilterCriteriaType>[] metrics);
	}
}
