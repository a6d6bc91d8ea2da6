using System;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    /// <summary>
    /// Stat arithmetic shared by the participants.
    /// </summary>
    public static class StatCalc
    {
        /// <summary>
        /// Health is kept without the HP filters and shown through them. This turns a shown value
        /// back into a kept one, between 0 and the base HP; when the value is what current already
        /// shows, current is kept as it is, so no fraction is lost.
        /// </summary>
        public static float CalculateRemainingHealth(IFilteredStats stats, float current, int value)
        {
            var hpStat = stats.HpStat;
            if (Mathf.CeilToInt(hpStat.Filters.Filter(current)) == value)
                return current;

            float multiplier = hpStat.Multiplier;
            float kept = multiplier > 0 ? (value - hpStat.Bonus) / multiplier : 0f;
            return Mathf.Clamp(kept, 0f, hpStat.BaseValue);
        }
    }
}
