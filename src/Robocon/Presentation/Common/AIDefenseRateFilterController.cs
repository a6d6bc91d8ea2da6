/*
 * Adds or removes a DEFENSE_RATE filter whose predicate is bound to the chip held by the attached
 * AIModel.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIDefenseRateFilterController : BaseAIFilterController
    {
        protected override void doAddFilter(MasterData master)
        {
            // The delegate is bound to the current chip instance, so a later removal only pairs
            // with this add while _model still holds that chip.
            master.AddAIFilterFunction(AIChip.AIChipFilterType.DEFENSE_RATE, _model.AIMasterModel.FilterBySameDefenseRate);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.DEFENSE_RATE, _model.AIMasterModel.FilterBySameDefenseRate);
        }
    };
}
