/*
 * Server reply listing store item slots, each with its own sold state.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
	public class StoreItemsResponse : SyncResponse
	{
        [JsonProperty("items")]
        public StoreItemResponse[] Items { get; set; }
	}
}
