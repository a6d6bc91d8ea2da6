/*
 * Supplies scoring strategies: a built-in default made in the constructor, and strategies read
 * from master data by id, built through the factory and cached by id. The default ranks by lowest
 * enemy Attack, then most damage dealt, least damage taken, most enemy negative effects, most ally
 * positive effects, least movement and least distance to the reference enemy.
 */
using ThriftMasterData;
using System.Linq;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public class ScoringStrategyRepository : IScoringStrategyRepository
	{
		readonly IScoringStrategyFactory _factory;
        readonly Dictionary<int, ScoringStrategy> _cache;
		readonly MasterData _master;
		readonly ScoringStrategy _default;

		public ScoringStrategyRepository(IScoringStrategyFactory factory, MasterData master)
		{
			_factory = factory;
			_master = master;
			_cache = new Dictionary<int, ScoringStrategy>();
			_default = _factory.Create(
				-1,
				"Default",
				new float[] { 0, 0.5f, 0.75f, 1f },
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.EnemyStrength, FilterCriteriaType.Min),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.DamageDealt, FilterCriteriaType.Max),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.DamageTaken, FilterCriteriaType.Min),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.EnemiesNegativeEffectCount, FilterCriteriaType.Max),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.AlliesPositiveEffectCount, FilterCriteriaType.Max),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.DistanceFromCurrentPosition, FilterCriteriaType.Min),
				new KeyValuePair<ScoringMetricType, FilterCriteriaType>(ScoringMetricType.DistanceToClosestEnemy, FilterCriteriaType.Min)
			);
		}

		public IEnumerable<int> GetAllStrategies()
		{
			// Without master data both listing methods return null, not an empty sequence.
			if(_master == null)
			{
				return null;
			}

			return _master.Strategy.Keys;
		}

		public IEnumerable<int> GetAllUserStrategies()
		{
			if (_master == null)
			{
				return null;
			}

			return _master.Strategy.Values.Where(s => s.ForPlayer).Select(s => s.Id);
		}

		public ScoringStrategy GetDefault()
		{
			return _default;
		}

		public ScoringStrategy Get(int id)
		{
			ScoringStrategy strategy;
			if (_cache.TryGetValue(id, out strategy))
			{
				return strategy;
			}

			// Unknown ids, or any id when master data is absent, return null and are not cached,
			// so each such call repeats the lookup.
			if (_master == null)
			{
				return null;
			}

			Strategy obj;
			if (_master.Strategy.TryGetValue(id, out obj) == false)
			{
				return null;
			}

			var metricTypes = obj.MetricTypes.Cast<ScoringMetricType>().ToArray();
			var criteriaTypes = obj.CriteriaTypes.Cast<FilterCriteriaType>().ToArray();

			// The pair count follows MetricTypes, so CriteriaTypes needs at least as many entries
			// or the index throws.
			var metrics = new KeyValuePair<ScoringMetricType, FilterCriteriaType>[metricTypes.Length];

			for (int i = 0; i < metrics.Length; ++i)
			{
				metrics[i] = new KeyValuePair<ScoringMetricType, FilterCriteriaType>(metricTypes[i], criteriaTypes[i]);
			}

			// Every master-data strategy gets the same probability values as the default strategy.
			float[] useSkillProbabilities = new float[] { 0f, 0.5f, 0.75f, 1f };
			strategy = _factory.Create(obj.Id, obj.Name, useSkillProbabilities, metrics);

			_cache.Add(strategy.id, strategy);

			return strategy;
		}
	}
}
