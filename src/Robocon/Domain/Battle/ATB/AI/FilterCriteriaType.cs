/*
 * Min and Max are paired with a ScoringMetricType when IScoringStrategyFactory builds a strategy.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public enum FilterCriteriaType
	{
		Min,
		Max
	}
}
