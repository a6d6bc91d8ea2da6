/*
 * Supplies the RANGE sample chips to the base list controller and checks which sample's same-range
 * predicate is registered, so its entry starts selected.
 */
using System.Collections.Generic;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIRangeFilterListController : BaseAIFilterListController
    {
        protected override IEnumerator<AIChip> GetFilterList()
        {
            var samples = _master.GetSamples(AIChip.AIChipFilterType.RANGE);
            if (samples == null)
            {
                return null;
            }
            // The base Start reads this enumerator once from the start and never resets it.
            return samples.GetEnumerator();
        }

        protected override bool ContainsFilter(AIChip chip)
        {
            return _master.ContainsAIFilterFunction(AIChip.AIChipFilterType.RANGE, chip.FilterBySameRange);
        }
    };
}
