using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// One product won from a draw or found as loot, as sent by the server.
    /// </summary>
    public class ServerGachaResult
    {
        public ServerGachaResult()
        {
        }

        [JsonProperty("productType")]
        public int ProductType { get; set; }

        [JsonProperty("productId")]
        public int ProductId { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }
    }
}
