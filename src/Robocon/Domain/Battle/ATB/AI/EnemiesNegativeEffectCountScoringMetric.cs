/*
 * Scores an action by the rise in active negative skill effects across the opposing team, counting
 * CountActive(SkillEffectFlags.NEGATIVE_EFFECTS) in the base simulation and in the action's
 * projection and subtracting; going from 1 to 3 scores 2.
 */
using System;
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class EnemiesNegativeEffectCountScoringMetric : IScoringMetric
	{
		public EnemiesNegativeEffectCountScoringMetric()
		{}

		public float Score(IScoringBoard board, ITurnAction action)
		{
			// None and Wait score 0 without requesting a projection.
			if (action.Type == TurnActionType.None || action.Type == TurnActionType.Wait)
			{
				return 0;
			}

			float currentEnemiesNegativeEffectCount = GetEnemiesNegativeEffectCount(board.BaseSimulation, action.Source);
			float projectedEnemiesNegativeEffectCount = GetEnemiesNegativeEffectCount(board.GetProjectedSimulation(action), action.Source);

			return projectedEnemiesNegativeEffectCount - currentEnemiesNegativeEffectCount;
		}

		static float GetEnemiesNegativeEffectCount(IBattleSimulation simulation, ParticipantRef participantRef)
		{
			int teamId = SkillEffectChecker.GetEffectiveTeamID(participantRef, simulation);
			return simulation.GetOpponentTeam(teamId)
				.Sum(p => {
					// Opponents without an ISkillEffectManager component add nothing to the count.
					ISkillEffectManager effectManager = p.GetComponent<ISkillEffectManager>();
					return effectManager != null ? effectManager.CountActive(SkillEffectFlags.NEGATIVE_EFFECTS) : 0;
				});
		}
	}
}
