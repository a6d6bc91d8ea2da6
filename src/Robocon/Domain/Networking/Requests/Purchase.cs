/*
 * Purchase request bodies under the purchase endpoint group. Each carries a pattern, store or item
 * id, most add a count, and each returns a constant path. Json.NET attributes set the camelCase
 * keys.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class EnergyPurchasePurchaseRequest
	{
        [JsonProperty("patternId")]
		public int PatternId { get; set; }
		
		[JsonProperty("count")]
		public int count { get; set; }

		public string path
		{
			get
			{
				return "/purchase/energy";
			}
		}
	}
	
	/// <summary>
	/// Matches the energy purchase body above in fields, keys and returned path, so both serialize
	/// to the same request.
	/// </summary>
	public class ArenaEnergyPurchasePurchaseRequest
	{
        [JsonProperty("patternId")]
		public int PatternId { get; set; }
		
		[JsonProperty("count")]
		public int count { get; set; }

		public string path
		{
			get
			{
				return "/purchase/energy";
			}
		}
	}

	public class SoftCurrencyPurchaseRequest
	{
		
		[JsonProperty("patternId")]
		public int PatternId { get; set; }

		[JsonProperty("count")]
		public int count { get; set; }
		
		/// <summary>
		/// Sent next to "count" as a separate integer; neither value is derived from the other
		/// here.
		/// </summary>
		[JsonProperty("quantity")]
		public int quantity { get; set; }

		public string path
		{
			get
			{
				return "/purchase/softCurrency";
			}
		}
	}

	public class StoreRefreshPurchaseRequest
	{
		
		[JsonProperty("storeId")]
		public int StoreId { get; set; }
		
		[JsonProperty("count")]
		public int count { get; set; }

		public string path
		{
			get
			{
				return "/purchase/refreshStore";
			}
		}
	}

	public class StoreBucketItemPurchaseRequest
	{
		/// <summary>
		/// Serialized under the generic key "id", not a descriptive name.
		/// </summary>
		[JsonProperty("id")]
		public int StoreBucketItemId { get; set; }

		public string path
		{
			get
			{
				return "/purchase/storeBucketItem";
			}
		}
	}
}
