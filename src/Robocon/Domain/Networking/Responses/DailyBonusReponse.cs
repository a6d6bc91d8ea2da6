/*
 * Daily bonus response shape. The sync response carries the bonus result and the gamer gifts, and
 * the result holds per-campaign claim outcomes plus the gifts granted. These classes hold no logic
 * and only serve as Json.NET targets.
 */
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
	public class DailyBonusResponse : SyncResponse
	{
		[JsonProperty("dailyBonus")]
		public DailyBonusResult DailyBonusResult { get; set; }

		[JsonProperty("gamerGifts")]
		public GamerGifts GamerGifts { get; set; }
	}

	public class DailyBonusResult
	{
		[JsonProperty("claimResults")]
		public ClaimResult[] ClaimResults { get; set; }

		[JsonProperty("claimGifts")]
		public ClaimGift[] ClaimGifts { get; set; }
	}

	public class ClaimResult
	{

		[JsonProperty("hasDayChanged")]
		public bool HasDayChanged { get; set; }

		[JsonProperty("campaignId")]
		public int CampaignId { get; set; }
	}

	public class ClaimGift
	{

		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("type")]
		public int Type { get; set; }

		[JsonProperty("value")]
		public int Value { get; set; }

		[JsonProperty("quantity")]
		public int Quantity { get; set; }

		[JsonProperty("msg")]
		public string Msg { get; set; }

		/// <summary>
		/// The times are kept as the raw integers received; no conversion to a date type happens
		/// here.
		/// </summary>
		[JsonProperty("receivedAt")]
		public int ReceivedAt { get; set; }

		[JsonProperty("expireAt")]
		public int ExpireAt { get; set; }
	}
}
