/*
 * Toggles the dash-melee predicate in the master data's EFFECT filter group; GetFilterFunction
 * exposes that same predicate for direct use.
 */
using System;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIDashMeleeFilterController : BaseAIFilterByEffectController
    {
        public override Func<AIChip, bool> GetFilterFunction()
        {
            return AIChip.FilterByDashMelee; 
        }

        protected override void doAddFilter(MasterData master)
        {
            // Shares the EFFECT group with the bullet-speed and defense controllers; only the
            // predicate passed tells these registrations apart.
            master.AddAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByDashMelee);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByDashMelee);
        }
    };
}
