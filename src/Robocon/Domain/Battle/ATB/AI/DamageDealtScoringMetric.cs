/*
 * Scores an action by how much combined remaining health the opposing team loses between the base
 * simulation and the action's projection, so opponents dropping from 100 to 70 total health score
 * 30, and healing them scores negative.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class DamageDealtScoringMetric : IScoringMetric
	{
		public DamageDealtScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			// None and Wait score 0 and create no projection.
			if (action.Type == TurnActionType.None || action.Type == TurnActionType.Wait)
			{
				return 0;
			}

			float currentTeamHealth = GetOpponentTeamHealth(board.BaseSimulation, action.Source);
			float projectedTeamHealth = GetOpponentTeamHealth(board.GetProjectedSimulation(action), action.Source);

			return currentTeamHealth - projectedTeamHealth;
		}

		static float GetOpponentTeamHealth(IBattleSimulation simulation, ParticipantRef participantRef)
		{
			int teamId = SkillEffectChecker.GetEffectiveTeamID(participantRef, simulation);
			
			return simulation.GetOpponentTeam(teamId).Sum(p => p.RemainingHealth);
		}
	}
}
