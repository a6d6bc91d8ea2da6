/*
 * Sync replies for three calls. PreLoginResponse reports whether the user is active and which
 * master data to fetch. CostPurchaseResponse and StorePurchaseResponse each return the purchased
 * item record and a quantity read from the quantity field.
 */
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class PreLoginResponse : SyncResponse
    {
        [JsonProperty("activeUser")]
        public bool ActiveUser { get; set; }

        /// <summary>
        /// Version of the master data to load, and where to download it.
        /// </summary>
        [JsonProperty("masterDataVersion")]
        public int MasterDataVersion { get; set; }

        /// <summary>
        /// Read together with MasterDataVersion from the same reply.
        /// </summary>
        [JsonProperty("masterDataUrl")]
        public string MasterDataUrl { get; set; }
    }

    public class CostPurchaseResponse : SyncResponse
    {
        [JsonProperty("purchased")]
        public CostPurchased Purchased { get; set; }

        [JsonProperty("quantity")]
        public int quantity { get; set; }
    }

    public class StorePurchaseResponse : SyncResponse
    {
        [JsonProperty("purchased")]
        public StorePurchased Purchased { get; set; }

        [JsonProperty("quantity")]
        public int quantity { get; set; }
    }
}
