/*
 * Claims mission rewards, either for one mission sent by id under "id" or for all of them with an
 * empty body.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class MissionClaimRequest
	{
		[JsonProperty("id")]
		public int id { get; set; }
		
		public string path
		{
			get
			{
				return "/mission/claim";
			}
		}
	}
	
	public class MissionClaimAllRequest
	{
		
		public string path
		{
			get
			{
				return "/mission/claimAll";
			}
		}
	}
}
