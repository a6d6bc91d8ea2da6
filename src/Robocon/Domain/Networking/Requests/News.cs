/*
 * Marks news as read, either for the listed ids sent as a JSON array under "ids" or for everything
 * through a request with no fields.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class NewsMarkAsReadRequest
	{
		[JsonProperty("ids")]
		public int[] Ids { get; set; }

		public string path
		{
			get
			{
				return "news/markread";
			}
		}
	}

	public class NewsMarkAllAsReadRequest
	{

		public string path
		{
			get
			{
				return "news/markallread";
			}
		}
	}
}
