/*
 * Scores an action by how many more positive skill effects the acting participant's team carries
 * in the action's projected simulation than in the base one. Each side sums
 * CountActive(SkillEffectFlags.POSITIVE_EFFECTS) over the team, so going from 2 to 5 active
 * positive effects scores 3.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class AlliesPositiveEffectCountScoringMetric : IScoringMetric
	{
		public AlliesPositiveEffectCountScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			// None and Wait score 0 without asking the board for a projection.
			if (action.Type == TurnActionType.None || action.Type == TurnActionType.Wait)
			{
				return 0;
			}

			float currentTeamPositiveEffectCount = GetAlliesPositiveEffectCount(board.BaseSimulation, action.Source);
			float projectedTeamPositiveEffectCount = GetAlliesPositiveEffectCount(board.GetProjectedSimulation(action), action.Source);

			return projectedTeamPositiveEffectCount - currentTeamPositiveEffectCount;
		}

		static float GetAlliesPositiveEffectCount(IBattleSimulation simulation, ParticipantRef participantRef)
		{
			int teamId = SkillEffectChecker.GetEffectiveTeamID(participantRef, simulation);

			return simulation.GetTeam(teamId)
				.Sum(p =>
				{
					// Team members without an ISkillEffectManager component add nothing to the
					// sum.
					ISkillEffectManager effectManager = p.GetComponent<ISkillEffectManager>();
					return effectManager != null ? effectManager.CountActive(SkillEffectFlags.POSITIVE_EFFECTS) : 0;
				});
		}
	}
}
