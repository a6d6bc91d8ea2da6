/*
 * Adds or removes a RANGE filter using the same-range predicate of the chip held by the attached
 * AIModel.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIRangeFilterController : BaseAIFilterController
    {
        protected override void doAddFilter(MasterData master)
        {
            // Only runs after the base class has confirmed a bound model with a non-null chip.
            master.AddAIFilterFunction(AIChip.AIChipFilterType.RANGE, _model.AIMasterModel.FilterBySameRange);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.RANGE, _model.AIMasterModel.FilterBySameRange);
        }
    };
}
