/*
 * Binds the JSON fields count and lastUpdateAt to an integer count and a long timestamp.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class CostCount
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("lastUpdateAt")]
        public long LastUpdateAt { get; set; }
    }
}
