/*
 * Disposable board over a set of candidate turn actions. It exposes a base simulation, per-metric
 * scores for each action, a projected simulation for each action, and a query for the best action
 * under a strategy.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IScoringBoard : IDisposable
	{

		IBattleSimulation BaseSimulation { get; }

		IEnumerable<ITurnAction> Actions { get; }

		ITurnAction GetBestAction(ScoringStrategy strategy, Func<ITurnAction, bool> predicate = null);

		IEnumerable<KeyValuePair<IScoringMetric, float>> GetScores(ITurnAction action);

        IBattleSimulation GetProjectedSimulation(ITurnAction action);
    }
}
