/*
 * Gacha request bodies. Listing all gachas needs no fields, listing offers takes a gacha id, and
 * spinning takes an offer id; each returns its own constant path.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class GachaOfferRequest
	{
		[JsonProperty("gacha_id")]
		public int GachaId { get; set; }
		
		public string path
		{
			get
			{
				return "gacha/listOffers";
			}
		}
	}
	
	public class GachaSpinRequest
	{
		
		[JsonProperty("offerId")]
		public int OfferId { get; set; }
		
		public string path
		{
			get
			{
				return "gacha/spin";
			}
		}
	}

	public class GachaListRequest
	{
		public string path
		{
			get
			{
				return "gacha";
			}
		}
	}
}
