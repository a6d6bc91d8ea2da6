/*
 * Lists the sample chips for the DEFENSE_RATE filter and reports which sample already has its
 * same-defense-rate predicate registered, so the base list can pre-select it.
 */
using System.Collections.Generic;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIDefenseRateFilterListController : BaseAIFilterListController
    {
        protected override IEnumerator<AIChip> GetFilterList()
        {
            var samples = _master.GetSamples(AIChip.AIChipFilterType.DEFENSE_RATE);
            if (samples == null)
            {
                // A null list makes the base Start return without building any entries.
                return null;
            }
            return samples.GetEnumerator();
        }

        protected override bool ContainsFilter(AIChip chip)
        {
            return _master.ContainsAIFilterFunction(AIChip.AIChipFilterType.DEFENSE_RATE, chip.FilterBySameDefenseRate);
        }
    };
}
