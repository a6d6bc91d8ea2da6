/*
 * Maps a player's gift record from JSON: an id, gifts keyed by string, and integer creation and
 * update stamps.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerGifts
	{
		public GamerGifts()
		{
		}

		[JsonProperty("_id")]
		public long Id { get; set; }

		[JsonProperty("gifts")]
		public Dictionary<string, Gift> Gifts { get; set; }

		[JsonProperty("createdAt")]
		public int CreatedAt { get; set; }

		[JsonProperty("updatedAt")]
		public int UpdatedAt { get; set; }
	}
}
