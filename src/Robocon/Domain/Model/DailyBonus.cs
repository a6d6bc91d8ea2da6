/*
 * Binds the JSON fields day, startAt and lastClaimDay to three integer properties, with no logic
 * of its own.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class DailyBonus
    {
        [JsonProperty("day")]
        public int Day { get; set; }

        [JsonProperty("startAt")]
        public int StartAt { get; set; }

        [JsonProperty("lastClaimDay")]
        public int LastClaimDay { get; set; }
    }
}
