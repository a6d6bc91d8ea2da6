/*
 * Gift requests. The list and claim-all bodies carry no fields, while a single claim sends its id
 * as "claimId"; every path is a constant.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class GiftListRequest
	{
		public string path
		{
			get {
				return "/gift/list";
			}
		}
	}

	public class GiftClaimRequest
	{
		[JsonProperty("claimId")]
		public int claimId { get; set; }

		public string path
		{
			get
			{
				return "/gift/claim";
			}
		}
	}
	
	public class GiftClaimAllRequest
	{
		public string path
		{
			get
			{
				return "/gift/claimAll";
			}
		}
	}
}
