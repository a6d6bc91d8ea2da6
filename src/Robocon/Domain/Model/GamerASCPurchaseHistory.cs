/*
 * Holds a purchase-history record read from JSON by Newtonsoft.Json, with each property mapped to
 * the key in its attribute and no behavior of its own.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerASCPurchaseHistory
	{
		public GamerASCPurchaseHistory ()
		{
		}

		[JsonProperty("repeat")]
		public int Repeat {
			get;
			set;
		}

		[JsonProperty("startAt")]
		public long StartAt {
			get;
			set;
		}

		[JsonProperty("endAt")]
		public long EndAt {
			get;
			set;
		}

		[JsonProperty("lastBoughtAt")]
		public long LastBoughtAt {
			get;
			set;
		}

		[JsonProperty("bonusCard")]
		public int BonusCard {
			get;
			set;
		}
	}
}
