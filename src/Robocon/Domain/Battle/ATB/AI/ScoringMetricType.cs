/*
 * Metric kinds fall in numeric blocks. DamageTaken through RemainingHealth are 0 to 4.
 * AlliesStrength starts at 10, so AlliesPositiveEffectCount is 15. EnemyStrength starts at 20, so
 * EnemiesNegativeEffectCount is 25.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public enum ScoringMetricType
	{
        DamageTaken,
        DamageDealt,
        SkillGaugeBalance,
        DistanceFromCurrentPosition,
        RemainingHealth,
        AlliesStrength = 10,
        AlliesRemainingHealth,
        DistanceToClosestAlly,
        DistanceFromAllies,
        AlliesStatsIncrease,
        AlliesPositiveEffectCount,
        EnemyStrength = 20,
        EnememiesRemainingHealth,
        DistanceToClosestEnemy,
        DistanceFromEnemies,
        EnemyStatsDecrease,
        EnemiesNegativeEffectCount
    }
}
