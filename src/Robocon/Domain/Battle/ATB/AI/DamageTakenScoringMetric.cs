/*
 * Scores an action by how much combined remaining health the acting participant's own team loses
 * in the action's projection compared with the base simulation; a drop from 200 to 180 scores 20.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class DamageTakenScoringMetric : IScoringMetric
	{
		public DamageTakenScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			// None and Wait are not special-cased here, so they also get a projection.
			float currentTeamHealth = GetTeamHealth(board.BaseSimulation, action.Source);
			float projectedTeamHealth = GetTeamHealth(board.GetProjectedSimulation(action), action.Source);

			return currentTeamHealth - projectedTeamHealth;
		}

		static float GetTeamHealth(IBattleSimulation simulation, ParticipantRef participantRef)
		{
			int teamId = SkillEffectChecker.GetEffectiveTeamID(participantRef, simulation);
			
			return simulation.GetTeam(teamId).Sum(p => p.RemainingHealth);
		}
	}
}
