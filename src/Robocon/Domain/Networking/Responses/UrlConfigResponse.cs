/*
 * Plain data shapes for a URL configuration list, each version holding environment and URL pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
	public class Url
	{
		/// <summary>
		/// Lowercase property names match the JSON keys directly, as no attribute renames them.
		/// </summary>
		public string env { get; set; }
		public string url { get; set; }
	}
	
	public class UrlConfig
	{
		public string version { get; set; }
		public List<Url> urls { get; set; }
	}

	public class UrlConfigResponse
	{
		public List<UrlConfig> urlConfig { get; set; }
	}	
}
