using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	/// <summary>
	/// Asks whether the platform user already has a gamer, and which master data to load.
	/// </summary>
	public class PreLoginRequest : IRequest
	{
		[JsonProperty("token")]
		public string Token { get; set; }

		public string path
		{
			get
			{
				return "/gamer/prelogin";
			}
		}
	}

	/// <summary>
	/// Signs the platform user in, making a gamer when there is none.
	/// </summary>
	public class LoginRequest : IRequest
	{
		[JsonProperty("token")]
		public string Token { get; set; }

		public string path
		{
			get
			{
				return "/gamer/login";
			}
		}
	}
}
