using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
	/// <summary>
	/// Crafting state for one AI, bound from server JSON by Newtonsoft.
	/// </summary>
	public class GamerAICraft
	{
		public GamerAICraft ()
		{
		}

		[JsonProperty("aiId")]
		public long AIId {
			get;
			set;
		}

		[JsonProperty("finishAt")]
		public long FinishAt {
			get;
			set;
		}
	}
}
