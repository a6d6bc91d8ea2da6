/*
 * Holds the server's answer to a finished stage: outcome, gold and experience, old and new star
 * counts, which stage, region and world were cleared or first cleared, and per-unit results. It
 * also carries secret store ids, fixed rewards and gacha loot. Rewards and loot merge into one
 * list of reward products, and the stage itself resolves against master data through its id.
 * Through SyncResponse, the shared gamer sync model is also updated.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.ExtraResult;
using Newtonsoft.Json;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Common;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class StageResultResponse : SyncResponse
    {
        [JsonProperty("outcome")]
        public BattleResultType Outcome { get; set; }

        [JsonProperty("gold")]
        public ItemContents Gold { get; set; }

        [JsonProperty("xp")]
        public int Xp { get; set; }

        [JsonProperty("stars")]
        public int Stars { get; set; }
        
        [JsonProperty("oldStars")]
        public int OldStars { get; set; }

        [JsonProperty("stageId")]
        public long StageId { get; set; }
        
        [JsonProperty("regionId")]
        public int RegionId { get; set; }
        
        [JsonProperty("worldId")]
        public int WorldId { get; set; }

        
        [JsonProperty("stageCleared")]
        public bool StageCleared { get; set; }

        [JsonProperty("stageFirstClear")]
        public bool StageFirstClear { get; set; }

        [JsonProperty("regionCleared")]
        public bool RegionCleared { get; set; }

        [JsonProperty("regionFirstClear")]
        public bool RegionFirstClear { get; set; }

        [JsonProperty("worldCleared")]
        public bool WorldCleared { get; set; }

        [JsonProperty("worldFirstClear")]
        public bool WorldFirstClear { get; set; }
        
        /// <summary>
        /// The JSON key uses an underscore while every other key here is camel case, so the
        /// attribute string must match the server exactly.
        /// </summary>
        [JsonProperty("is_levelup")]
        public bool isLevelUp { get; set; }

        /// <summary>
        /// Keyed by a string with an array of robot results per key; the code does not say what the
        /// keys identify.
        /// </summary>
        [JsonProperty("units")]
        public Dictionary<string, ResultRobot[]> Units { get; set; }

        [JsonProperty("secretStores")]
        public int[] SecretStores { get; set; }

        [JsonProperty("rewards")]
        public ResultReward[] Rewards { get; set; }

        [JsonProperty("loot")]
        public ServerGachaResult[] Loot { get; set; }

        /// <summary>
        /// Builds a fresh list each call with all fixed rewards first, then loot, each wrapped in a
        /// RewardProduct; e.g. two rewards and one loot entry give three items in that order.
        /// </summary>
        public List<RewardProduct> GetAllRewards()
        {
            List<RewardProduct> retVal = new List<RewardProduct>();
            // With Rewards null the method returns an empty list right away, so Loot is not read
            // in that case.
            if (Rewards == null)
                return retVal;
            foreach (var item in Rewards)
            {
                retVal.Add(new RewardProduct(item));
            }
            if (Loot != null)
            {
                foreach (var item in Loot)
                {
                    retVal.Add(new RewardProduct(item));
                }
            }
            return retVal;
        }

        public Stage Stage
        {
            get
            {
                // Looks up master data on each access; a stage id absent from it gives null.
                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                if (!masterData.Stage.ContainsKey(StageId))
                {
                    return null;
                }
                return masterData.Stage[StageId];
            }
        }
    }
}
