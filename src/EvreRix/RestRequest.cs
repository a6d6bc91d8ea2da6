using System.Collections.Generic;

namespace BridaFen.EvreRix
{
	/// <summary>
	/// One HTTP request: method, path relative to the client's base URI, query parameters, headers
	/// and a body that the client's media type marshalls (a string or byte array goes as it is).
	/// </summary>
	public class RestRequest
	{
		public RestRequest(string method, string path)
		{
			Method = method;
			Path = path;
			Headers = new Dictionary<string, string>();
			Parameters = new Dictionary<string, string>();
		}

		public string Method { get; set; }

		public string Path { get; set; }

		public object Body { get; set; }

		public Dictionary<string, string> Headers { get; private set; }

		public Dictionary<string, string> Parameters { get; private set; }

		/// <summary>
		/// Milliseconds; 0 takes the client's timeout.
		/// </summary>
		public int Timeout { get; set; }
	}
}
