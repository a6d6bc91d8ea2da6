/*
 * Group of conditions with a lowercase areConditionsMet flag for the whole group.
 */
using System.Collections.Generic;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public interface IConditionGroup
    {
        IEnumerable<ICondition> Conditions { get; }

        bool areConditionsMet { get; }
    }
}
