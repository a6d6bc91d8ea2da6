/*
 * Matches the JSON of one store: its id, refresh time, end time, refresh count, and items that
 * each carry a sold flag.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class GamerStore
    {
        public GamerStore()
        {
        }

        /// <summary>
        /// One offer in the store, given by item id, with Sold set once the offer has been bought.
        /// </summary>
        public class GamerStoreItem
        {
            public GamerStoreItem()
            {
            }

            [JsonProperty("id")]
            public int ItemId { get; set; }

            [JsonProperty("sold")]
            public bool Sold { get; set; }
        }

        [JsonProperty("storeId")]
        public int StoreId { get; set; }

        [JsonProperty("lastRefreshTime")]
        public int LastRefreshTime { get; set; }

        [JsonProperty("endAt")]
        public int EndAt { get; set; }

        [JsonProperty("refreshCount")]
        public int RefreshCount { get; set; }

        [JsonProperty("items")]
        public GamerStoreItem[] Items { get; set; }
    }
}
