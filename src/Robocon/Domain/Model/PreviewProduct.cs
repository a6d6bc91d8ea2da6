/*
 * A product type and product id pair, read from JSON, naming one product to preview.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
	public class PreviewProduct
	{
		public PreviewProduct()
		{
		}
		[JsonProperty("productType")]
		public int ProductType { get; set; }
		[JsonProperty("productId")]
		public int ProductId { get; set; }
	}
}
