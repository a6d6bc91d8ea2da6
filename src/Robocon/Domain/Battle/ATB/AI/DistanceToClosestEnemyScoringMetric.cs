/*
 * Scores how an action changes the source's distance to one reference participant, as projected
 * minus current distance, so closing from 4 cells to 2 scores -2. The reference is the skill
 * action's primary target when set, otherwise the nearest opposing participant around the source
 * in the base grid; with neither the score is 0.
 */
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class DistanceToClosestEnemyScoringMetric : IScoringMetric
	{
		public DistanceToClosestEnemyScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			ParticipantRef targetEnemyRef = ParticipantRef.Null;

			TriggerSkillTurnAction skillAction = action as TriggerSkillTurnAction;
			
			if (skillAction != null)
			{
				targetEnemyRef = skillAction.PrimaryTarget;
			}
			
			if (targetEnemyRef == ParticipantRef.Null)
			{
				targetEnemyRef = ClosestParticipant(board.BaseSimulation.Grid, action.Source);
	        }

			if (targetEnemyRef == ParticipantRef.Null)
			{
				return 0;
			}

			float currentDistance = GetDistanceTo(board.BaseSimulation, action.Source, targetEnemyRef);
			float projectedDistance = GetDistanceTo(board.GetProjectedSimulation(action), action.Source, targetEnemyRef);

			return projectedDistance - currentDistance;
		}
        
		private static float GetDistanceTo(IBattleSimulation simulation, ParticipantRef from, ParticipantRef to)
		{
			CellCoordinates fromCoordinates = simulation.Grid.GetCell(from);
            CellCoordinates toCoordinatesCell = simulation.Grid.GetCell(to);
            return fromCoordinates.GetDistanceTo(toCoordinatesCell);
		}

        /// <summary>
        /// Orders the participants returned by GetParticipantsAround that have a different
        /// ParticipantRef teamId by distance and returns the nearest, or ParticipantRef.Null when
        /// none remain; it compares raw teamId fields, not the effective team id the other metrics
        /// resolve.
        /// </summary>
        public ParticipantRef ClosestParticipant(IGrid grid, ParticipantRef participant)
        {
            return grid.GetParticipantsAround(grid.GetCell(participant))
	            .Where(p => p.teamId != participant.teamId)
	            .OrderBy(p => grid.GetCell(participant).GetDistanceTo(grid.GetCell(p)))
	            .DefaultIfEmpty(ParticipantRef.Null).FirstOrDefault();
        }
	}
}
