/*
 * A metric turns one action on a given board into a float score.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IScoringMetric
	{

		float Score(IScoringBoard board, ITurnAction action);
	}
}
