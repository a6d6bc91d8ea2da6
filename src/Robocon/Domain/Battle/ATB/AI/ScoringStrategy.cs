/*
 * Named list of scoring metrics, each paired with a Max or Min criterion;
 * ScoringBoard.GetBestAction applies them in array order, so earlier metrics dominate and later
 * ones only break ties.
 */
using BridaFen.DiagnosticModule;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class ScoringStrategy
	{
		[Inspect]
		public readonly int id;

		[Inspect]
		public readonly string name;

		[Inspect]
		public float[] useSkillProbabilities;

		public readonly KeyValuePair<IScoringMetric, FilterCriteriaType>[] metrics;

		public ScoringStrategy(int id, string name, float[] useSkillProbabilities, params KeyValuePair<IScoringMetric, FilterCriteriaType>[] metrics)
		{
			this.id = id;
			this.name = name;
			this.useSkillProbabilities = useSkillProbabilities;
			this.metrics = metrics;
		}

        public override string ToString()
        {
			return name;
        }
    }
}
