/*
 * Holds the candidate actions for one decision and picks among them by scoring each with a
 * strategy's metrics in order. A projected simulation is taken from the shared ProjectionPool on
 * the first request per action, and scores are cached per action and metric, so each is computed
 * at most once per board. Dispose returns every projection to the pool and clears both caches.
 */
using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Domain.Battle.ATB.AI.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class ScoringBoard : IScoringBoard, IInspectable
	{
		readonly ProjectionPool _projectionPool;
		readonly Dictionary<ITurnAction, IBattleSimulation> _projections;
		readonly Dictionary<ITurnAction, Dictionary<IScoringMetric, float>> _scores;

		public ScoringBoard(ProjectionPool projectionPool, IEnumerable<ITurnAction> actions)
		{
			if(projectionPool == null)
			{
				throw new ArgumentNullException("projectionPool");
			}
			
			_projectionPool = projectionPool;
			Actions = actions;
			_projections = new Dictionary<ITurnAction, IBattleSimulation>();
			_scores = new Dictionary<ITurnAction, Dictionary<IScoringMetric, float>>();
		}

		public IBattleSimulation BaseSimulation
		{
			get
			{
				return _projectionPool.BaseSimulation;
			}
		}

		public IEnumerable<ITurnAction> Actions
		{
			get;
			private set;
		}

		public void Dispose()
		{
			foreach (KeyValuePair<ITurnAction, IBattleSimulation> kvp in _projections)
			{
				_projectionPool.Return(kvp.Value);
			}
			_projections.Clear();

			_scores.Clear();
		}

		/// <summary>
		/// Each metric, in strategy order, groups the remaining candidates by exact score and keeps
		/// the best group, highest for Max and lowest otherwise; the first metric leaving one
		/// action decides. With scores 5, 5 and 3 under Max, both 5s go on to the next metric.
		/// Returns null when no candidates pass the predicate, else the first survivor once metrics
		/// run out.
		/// </summary>
		public ITurnAction GetBestAction(ScoringStrategy strategy, Func<ITurnAction, bool> predicate = null)
		{
			var candidates = predicate == null ? Actions : Actions.Where(predicate);
			if (candidates.Any() == false)
			{
				return null;
			}

			for (int i = 0; i < strategy.metrics.Length; i++)
			{
				var metric = strategy.metrics[i];

				var grouped = candidates.GroupBy(a => GetScore(a, metric.Key)).ToList();

				IEnumerable<ITurnAction> filtered;
				if (metric.Value == FilterCriteriaType.Max)
				{
					filtered = grouped.OrderByDescending(g => g.Key).FirstOrDefault();
				}
				else
				{
					filtered = grouped.OrderBy(g => g.Key).FirstOrDefault();
				}

				if (filtered.Count() == 1)
				{
					return filtered.FirstOrDefault();
				}

				candidates = filtered;
			}

			return candidates.FirstOrDefault();
		}

		public IBattleSimulation GetProjectedSimulation(ITurnAction action)
		{
			IBattleSimulation simulation;

			if (_projections.TryGetValue(action, out simulation) == false)
			{
				simulation = _projectionPool.Get(action);
				_projections.Add(action, simulation);
			}

			return simulation;
		}

		public IEnumerable<KeyValuePair<IScoringMetric, float>> GetScores(ITurnAction action)
		{
			// Only actions already scored through GetBestAction have an entry; others throw
			// KeyNotFoundException.
			return _scores[action];
		}

		private float GetScore(ITurnAction action, IScoringMetric metric)
		{
			Dictionary<IScoringMetric, float> metrics;
			if (_scores.TryGetValue(action, out metrics) == false)
			{
				metrics = new Dictionary<IScoringMetric, float>();
				_scores.Add(action, metrics);
			}

			float score;
            if (metrics.TryGetValue(metric, out score) == false)
            {
                score = metric.Score(this, action);
                metrics.Add(metric, score);
            }

            return score;
		}
	}
}
