/*
 * Carries an event score and rank read from JSON, with no logic.
 */
using Newtonsoft.Json;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerEvent
	{
		public GamerEvent ()
		{
		}

		[JsonProperty("score")]
		public int Score { get; set; }

		[JsonProperty("rank")]
		public int Rank { get; set; }
	}
}
