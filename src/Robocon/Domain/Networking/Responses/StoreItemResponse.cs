/*
 * Maps one store slot from the server, its string id and sold flag, to a master-data store bucket
 * item.
 */
using Newtonsoft.Json;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
	public class StoreItemResponse : SyncResponse
	{
        [JsonProperty("id")]
        public string ID { get; set; }

        [JsonProperty("sold")]
        public bool IsSold { get; set; }

        public StoreBucketItem Item
        {
            get
            {
                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                int storeBucketItemID = 0;
                // A failed parse leaves the id at 0, so "42" looks up 42 while "abc" or null looks
                // up 0.
                int.TryParse(ID, out storeBucketItemID);
                return masterData.GetStoreBucketItemByID(storeBucketItemID);
            }
        }
	}
}
