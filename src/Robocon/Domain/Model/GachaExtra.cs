/*
 * Maps one gacha entry's JSON fields for product type, product id, quantity and a float
 * probability onto settable properties, with no behaviour of its own.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class GachaExtra
    {
        [JsonProperty("productType")]
        public int ProductType { get; set; }
        [JsonProperty("productId")]
        public int ProductId { get; set; }
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        [JsonProperty("probability")]
        public float Probability { get; set; }
    }
}
