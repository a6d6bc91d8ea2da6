/*
 * Decorates a rest client so that each request starts a profiling timer keyed by its path. Each
 * response stops the timer with the same key in the Networking group.
 */
using BridaFen.EvreRix.Encoding;
using UnityEngine;
using BridaFen.PerfLib.Profiling;
using BridaFen.EvreRix;
namespace BridaFen.Robocon.Domain.Networking
{
    public class BOTRestClient : RestClientDecorator
    {
		public BOTRestClient(RestClient client) : base(client)
		{
			BeforeRequest(LogRequest);
			AfterResponse(LogResponse);
		}

		private void LogRequest(RestRequest request)
		{
			Recorder.StartTimer(request.Path, 3, "Networking");
		}

		private void LogResponse(RestResponse response)
		{
			// The path is taken from the response's original request, so it matches the key used
			// when the timer was started.
			Recorder.StopTimer(response.OriginalRequest.Path, 3, "Networking");
		}
    }
}
