/*
 * Sends the tutorial step number under "step" to a fixed path.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class TutorialRequest
	{

		[JsonProperty("step")]
		public int Step { get; set; }

		public string path
		{
			get
			{
				return "/tutorial/step";
			}
		}
	}
}
