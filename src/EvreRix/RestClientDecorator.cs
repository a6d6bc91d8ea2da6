using System;

namespace BridaFen.EvreRix
{
	/// <summary>
	/// A client that adds its own hooks around the requests it passes on to another client.
	/// </summary>
	public class RestClientDecorator : RestClient
	{
		protected readonly RestClient _client;

		public RestClientDecorator(RestClient client) : base(client.BaseUri, client.MediaType)
		{
			_client = client;
		}

		public override void Execute(RestRequest request, Action<RestResponse> callback)
		{
			RunBeforeRequest(request);
			_client.Execute(request, response =>
			{
				RunAfterResponse(response);
				if (callback != null)
					callback(response);
			});
		}

		public override void CancelAll()
		{
			_client.CancelAll();
		}
	}
}
