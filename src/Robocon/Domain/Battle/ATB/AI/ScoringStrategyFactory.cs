/*
 * Builds ScoringStrategy instances from metric type and criterion pairs, turning each type into a
 * metric object through a per-type cache, so every strategy made by one factory shares the same
 * metric instances.
 */
using System.Collections.Generic;
using System;
using BridaFen.DiagnosticModule;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class ScoringStrategyFactory : IScoringStrategyFactory
	{
		readonly Dictionary<ScoringMetricType, IScoringMetric> _cache;

		public ScoringStrategyFactory()
		{
			_cache = new Dictionary<ScoringMetricType, IScoringMetric>();
		}

		public ScoringStrategy Create(
			int id,
			string name,
			float[] useSkillProbabilities,
			params KeyValuePair<ScoringMetricType, FilterCriteriaType>[] metrics)
		{
			var metricsList = new List<KeyValuePair<IScoringMetric, FilterCriteriaType>>(metrics.Length);
			for (int i = 0; i != metrics.Length; ++i)
			{
				var m = metrics[i];
				// An unsupported type makes CreateMetric throw, which is caught here, so that pair
				// is dropped and the strategy has fewer metrics; if every pair is dropped,
				// GetBestAction returns the first candidate.
				try
				{
					IScoringMetric metric = GetMetric(m.Key);
					metricsList.Add(new KeyValuePair<IScoringMetric, FilterCriteriaType>(metric, m.Value));
				}
				catch (Exception)
				{
				}
			}
			// The surviving pairs keep their input order, which sets their precedence.
			return new ScoringStrategy(id, name, useSkillProbabilities, metricsList.ToArray());
		}

		IScoringMetric GetMetric(ScoringMetricType type)
		{
			IScoringMetric metric = null;
			if (_cache.TryGetValue(type, out metric) == false)
			{
				metric = CreateMetric(type);
				_cache.Add(type, metric);
			}
			return metric;
		}
		
		/// <summary>
		/// Maps each of the seven supported types to a new metric; any other value throws.
		/// </summary>
		IScoringMetric CreateMetric(ScoringMetricType type)
		{
			switch (type)
			{
				case ScoringMetricType.DamageTaken:return new DamageTakenScoringMetric();
				case ScoringMetricType.DamageDealt:return new DamageDealtScoringMetric();
				case ScoringMetricType.DistanceFromCurrentPosition: return new DistanceFromCurrentPositionScoringMetric();
				case ScoringMetricType.AlliesPositiveEffectCount:return new AlliesPositiveEffectCountScoringMetric();
				case ScoringMetricType.EnemyStrength:return new EnemyStrengthScoringMetric();
				case ScoringMetricType.DistanceToClosestEnemy: return new DistanceToClosestEnemyScoringMetric();
				case ScoringMetricType.EnemiesNegativeEffectCount:return new EnemiesNegativeEffectCountScoringMetric();
				default: throw new Exception(string.Format("Unsupported metric type: {0}", type));
			}
		}
	}
}
