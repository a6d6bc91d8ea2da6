/*
 * Creates scoring boards that all share one ProjectionPool, built once from the base simulation,
 * the skill effect pool and maxIterations, so projections returned by one board's Dispose can be
 * reused by the next.
 */
using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class ScoringBoardFactory : IScoringBoardFactory
	{
		readonly ATB.AI.Internal.ProjectionPool _pool;

		public ScoringBoardFactory(IBattleSimulation baseSimulation, ISkillEffectPool skillEffectPool, int maxIterations = 100)
		{
			_pool = new ATB.AI.Internal.ProjectionPool(baseSimulation, skillEffectPool, maxIterations);
		}

		public IScoringBoard Create(IEnumerable<ITurnAction> actions)
		{
			return new ScoringBoard(_pool, actions);
		}
	}
}
