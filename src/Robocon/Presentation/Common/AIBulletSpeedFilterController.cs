/*
 * Adds or removes the bullet-speed predicate in the master data's EFFECT filter group, and hands
 * the same predicate to callers through GetFilterFunction.
 */
using System;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIBulletSpeedFilterController : BaseAIFilterByEffectController
    {
        public override Func<AIChip, bool> GetFilterFunction()
        {
            return AIChip.FilterByBulletSpeed; 
        }

        protected override void doAddFilter(MasterData master)
        {
            // Add and remove each build a new delegate from the same static method, and such
            // delegates compare equal, so both calls name one registration.
            master.AddAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByBulletSpeed);
        }

        protected override void doRemoveFilter(MasterData master)
        {
            master.RemoveAIFilterFunction(AIChip.AIChipFilterType.EFFECT, AIChip.FilterByBulletSpeed);
        }
    };
}
