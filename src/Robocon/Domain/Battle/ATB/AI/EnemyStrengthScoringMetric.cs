/*
 * Scores an action by the summed Attack stat of the opposing team after the action, an absolute
 * total rather than a change: None and Wait read the base simulation, every other action reads its
 * projection.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class EnemyStrengthScoringMetric : IScoringMetric
	{
		public EnemyStrengthScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			if (action.Type == TurnActionType.None || action.Type == TurnActionType.Wait)
			{
				return GetOpponentTeamStrength(board.BaseSimulation, action.Source);
			}

			return GetOpponentTeamStrength(board.GetProjectedSimulation(action), action.Source);
		}

		static float GetOpponentTeamStrength(IBattleSimulation simulation, ParticipantRef participantRef)
		{
			int teamId = SkillEffectChecker.GetEffectiveTeamID(participantRef, simulation);
			IEnumerable<IBattleParticipant> opponentTeam = simulation.GetOpponentTeam(teamId);
			// Each opponent's Stats must be an IRobotStats, otherwise the cast throws
			// InvalidCastException.
			return opponentTeam.Sum(p => ((IRobotStats)p.Stats).Attack);
		}
	}
}
