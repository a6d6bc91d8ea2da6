/*
 * Request bodies for the gamer endpoints: spending energy boosts in campaign or arena, and
 * changing the nickname.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class UseCampaignEnergyBoostRequest
	{
		[JsonProperty("boostId")]
		public int BoostId { get; set; }

		[JsonProperty("quantity")]
		public int Quantity { get; set; }

		public string path
		{
			get
			{
				return "/gamer/campaignEnergyBoost";
			}
		}
	}
	
	/// <summary>
	/// Has the same fields and JSON keys as the campaign variant. Only the returned path differs,
	/// and it names battle energy rather than arena.
	/// </summary>
	public class UseArenaEnergyBoostRequest
	{
		[JsonProperty("boostId")]
		public int BoostId { get; set; }

		[JsonProperty("quantity")]
		public int Quantity { get; set; }

		public string path
		{
			get
			{
				return "/gamer/battleEnergyBoost";
			}
		}
	}

	public class UpdateNicknameRequest
	{
		[JsonProperty("nickname")]
		public string Nickname { get; set; }

		public string path
		{
			get
			{
				return "/gamer/nickname";
			}
		}
	}
}
