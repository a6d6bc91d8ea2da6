using Newtonsoft.Json;
using BridaFen.Common;
using BridaFen.Supernova.Client;
using ThriftMasterData;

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

		/// <summary>
		/// Seconds of server time until the craft finishes; zero or below once it has.
		/// </summary>
		public long FinishIn {
			get { return FinishAt - ServerTime.CurrentServerUnixTime; }
		}

		/// <summary>
		/// Master data of the AI chip being crafted; null for an unknown id.
		/// </summary>
		public AIChip Chip {
			get {
				MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
				AIChip chip;
				master.AIChip.TryGetValue((int)AIId, out chip);
				return chip;
			}
		}
	}
}
