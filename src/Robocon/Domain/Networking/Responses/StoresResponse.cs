/*
 * Server reply whose "storeIds" key is read as full ServerStore entries with id and flags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
	public class StoresResponse : SyncResponse
	{
        [JsonProperty("storeIds")]
        public ServerStore[] Stores { get; set; }

        private List<Store> _availableStores;
        private List<Store> _secretStores;
	}
}
