/*
 * RaidResponse wraps a RaidResult under the JSON result field. RaidResult is itself a sync
 * response carrying gold, player XP, a level-up flag, rewards, loot and an int array of secret
 * stores.
 */
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses {
    public class RaidResponse : SupernovaResponse {
        [JsonProperty("result")]
        public RaidResult Result { get; set; }
    }

    public class RaidResult : SyncResponse {
        [JsonProperty("gold")]
        public ExtraResult.ItemContents Gold { get; set; }

        [JsonProperty("playerXp")]
        public int Xp { get; set; }

        [JsonProperty("is_levelup")]
        public bool isLevelUp { get; set; }

        [JsonProperty("rewards")]
        public ResultReward[] Rewards { get; set; }

        /// <summary>
        /// Loot binds to the JSON key gachaResults, not to a field named loot.
        /// </summary>
        [JsonProperty("gachaResults")]
        public ResultReward[] Loot { get; set; }

        [JsonProperty("secretStores")]
        public int[] SecretStores { get; set; }
    }
}
