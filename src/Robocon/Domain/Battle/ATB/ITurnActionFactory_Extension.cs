/*
 * Lets callers list action types inline. The array is passed on as an IEnumerable, so the
 * interface's instance method is chosen rather than this method again, and there is no recursion.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public static class ITurnActionFactory_Extension
    {
        public static IEnumerable<ITurnAction> CreateValidActions(
            this ITurnActionFactory self,
            ITurnObject turn,
            params TurnActionType[] actionTypes)
        {
            return self.CreateValidActions(turn, actionTypes);
        }
    }
}
