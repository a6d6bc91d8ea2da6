/*
 * Looks up ScoringStrategy objects by int id, lists all ids and all user ids, and supplies a
 * default.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IScoringStrategyRepository
	{

        IEnumerable<int> GetAllStrategies();

        IEnumerable<int> GetAllUserStrategies();

        ScoringStrategy GetDefault();

		ScoringStrategy Get(int id);
	}
}
