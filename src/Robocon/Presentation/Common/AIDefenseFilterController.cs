/*
 * Toggles the defense predicate within the EFFECT filter group and returns the same predicate from
 * GetFilterFunction.
 */
using System;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIDefenseFilterController : BaseAIFilterByEffectController
    {
        public override Func<AIChip, bool> GetFilterFunction()
        {
            return AIChip.FilterByDefense; 
        }

        protected override void doAddFilter(MasterData master)
        {
            master.AddAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByDefense);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            // Passes the same static method as doAddFilter, so the delegate built here is equal to
            // the one that was added.
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByDefense);
        }
    };
}
