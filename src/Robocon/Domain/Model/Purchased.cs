using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// What a cost-pattern purchase bought: the pattern and how many times it has now been bought.
    /// </summary>
    public class CostPurchased
    {
        [JsonProperty("patternId")]
        public int PatternId { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }
    }

    /// <summary>
    /// What a store purchase bought: the store bucket item.
    /// </summary>
    public class StorePurchased
    {
        [JsonProperty("itemId")]
        public int ItemId { get; set; }
    }
}
