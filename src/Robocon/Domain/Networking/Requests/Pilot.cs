/*
 * Pilot unlock and upgrade requests. Both send only "pilotId" and differ only in the constant path
 * they return.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class PilotUnlockRequest
	{
		[JsonProperty("pilotId")]
		public int PilotId { get; set; }

		public string path
		{
			get
			{
				return "/pilots/unlock";
			}
		}
	}

	public class PilotUpgradeRequest
	{
		[JsonProperty("pilotId")]
		public int PilotId { get; set; }

		public string path
		{
			get
			{
				return "/pilots/upgrade";
			}
		}
	}
}
