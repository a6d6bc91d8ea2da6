/*
 * Scores an action by the grid distance between the source's cell in the base simulation and its
 * cell in the action's projection, that is how far the action moves the source; None and Wait
 * score 0.
 */
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class DistanceFromCurrentPositionScoringMetric : IScoringMetric
	{
		public DistanceFromCurrentPositionScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
            if (action.Type == TurnActionType.None || action.Type == TurnActionType.Wait)
            {
                return 0;
            }

			CellCoordinates currentCoordinates = board.BaseSimulation.Grid.GetCell(action.Source);
			CellCoordinates projectedCoordinates = board.GetProjectedSimulation(action).Grid.GetCell(action.Source);
			return currentCoordinates.GetDistanceTo(projectedCoordinates);
		}
	}
}
