/*
 * Builds a scoring board from a sequence of candidate turn actions.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IScoringBoardFactory
	{

		IScoringBoard Create(IEnumerable<ITurnAction> actions);
	}
}
