/*
 * Builds the valid turn actions for a turn object, given a set of action types.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB
{

    public interface ITurnActionFactory
    {

        IEnumerable<ITurnAction> CreateValidActions(ITurnObject turn, IEnumerable<TurnActionType> actionTypes);
    }
}
