/*
 * Adds or removes a PRIMARY_TARGET filter whose predicate is bound to the chip held by the
 * attached AIModel.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIPrimaryTargetFilterController : BaseAIFilterController
    {
        protected override void doAddFilter(MasterData master)
        {
            // Reached only after the base class confirmed that _model and its chip are non-null.
            master.AddAIFilterFunction(AIChip.AIChipFilterType.PRIMARY_TARGET, _model.AIMasterModel.FilterBySamePrimaryTarget);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.PRIMARY_TARGET, _model.AIMasterModel.FilterBySamePrimaryTarget);
        }
    };
}
