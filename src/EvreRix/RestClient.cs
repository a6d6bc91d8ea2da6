/*
 * Sends HTTP requests through a single shared HttpClient. Execute runs the before-request hooks,
 * then starts a task that awaits Send, runs the after-response hooks and then the callback. Send
 * builds the URL from BaseUri, the path and escaped query parameters, merges default and request
 * headers, and marshals the body through MediaType. Failures inside the exchange come back as a
 * RestResponse with status 0 and the exception. Timeouts rely on a per-request cancellation
 * source, not HttpClient's own timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BridaFen.EvreRix
{
	/// <summary>
	/// Runs requests over HTTP on a worker thread. The before-request hooks run on the calling
	/// thread; the after-response hooks and the callback run on the worker thread, so a caller that
	/// needs its own thread queues the answer there.
	/// </summary>
	public class RestClient
	{
		/// <summary>
		/// Static so every client shares one connection pool. Its own timeout is infinite, so only
		/// the token built in Send ends a slow request.
		/// </summary>
		static readonly HttpClient s_Http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		readonly List<Action<RestRequest>> _beforeRequest = new List<Action<RestRequest>>();
		readonly List<Action<RestResponse>> _afterResponse = new List<Action<RestResponse>>();
		/// <summary>
		/// Swapped by CancelAll; Execute reads it once per request.
		/// </summary>
		CancellationTokenSource _cancel = new CancellationTokenSource();

		public RestClient(string baseUri, MediaType mediaType)
		{
			BaseUri = baseUri;
			MediaType = mediaType;
			ContentType = "application/json";
			Timeout = 30000;
			DefaultHeaders = new Dictionary<string, string>();
		}

		public string BaseUri { get; set; }

		public MediaType MediaType { get; set; }

		public string ContentType { get; set; }

		/// <summary>
		/// Milliseconds a request may take before it counts as timed out.
		/// </summary>
		public int Timeout { get; set; }

		/// <summary>
		/// Sent with every request; a request's own headers win.
		/// </summary>
		public Dictionary<string, string> DefaultHeaders { get; private set; }

		public void BeforeRequest(Action<RestRequest> hook)
		{
			_beforeRequest.Add(hook);
		}

		public void AfterResponse(Action<RestResponse> hook)
		{
			_afterResponse.Add(hook);
		}

		protected void RunBeforeRequest(RestRequest request)
		{
			foreach (var hook in _beforeRequest)
				hook(request);
		}

		protected void RunAfterResponse(RestResponse response)
		{
			foreach (var hook in _afterResponse)
				hook(response);
		}

		public virtual void Execute(RestRequest request, Action<RestResponse> callback)
		{
			RunBeforeRequest(request);
			// Captured before the task starts, so a CancelAll issued later still cancels this
			// request even though the field has been replaced by then. Requests started after
			// CancelAll use the new source.
			var cancel = _cancel;
			Task.Run(async () =>
			{
				var response = await Send(request, cancel.Token);
				RunAfterResponse(response);
				if (callback != null)
					callback(response);
			});
		}

		/// <summary>
		/// Requests still running end with an error and no answer.
		/// </summary>
		public virtual void CancelAll()
		{
			_cancel.Cancel();
			_cancel = new CancellationTokenSource();
		}

		public string BuildUrl(RestRequest request)
		{
			var url = BaseUri.TrimEnd('/') + "/" + (request.Path ?? string.Empty).TrimStart('/');
			if (request.Parameters.Count > 0)
			{
				// Joins with & when the URL already has a query, otherwise with ?. Keys and values
				// are escaped, and a null value becomes empty. For example, q = "a b" gives
				// "?q=a%20b".
				url += (url.Contains("?") ? "&" : "?") + string.Join("&", request.Parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)).ToArray());
			}
			return url;
		}

		byte[] MarshallBody(object body)
		{
			if (body == null)
				return null;
			var bytes = body as byte[];
			if (bytes != null)
				return bytes;
			// A string body is sent as it is. Otherwise MediaType.Marshall is used if it returns a
			// string, and ToString is the last resort. A byte array never reaches this line.
			var text = body as string ?? (MediaType != null ? MediaType.Marshall(body) : body) as string ?? body.ToString();
			return System.Text.Encoding.UTF8.GetBytes(text);
		}

		async Task<RestResponse> Send(RestRequest request, CancellationToken cancelled)
		{
			// A positive per-request timeout wins. For example, a request Timeout of 0 falls back
			// to the client's 30000 ms.
			var timeout = request.Timeout > 0 ? request.Timeout : Timeout;
			using (var timer = CancellationTokenSource.CreateLinkedTokenSource(cancelled))
			{
				timer.CancelAfter(timeout);
				try
				{
					using (var message = new HttpRequestMessage(new HttpMethod(request.Method ?? "GET"), BuildUrl(request)))
					{
						// Request headers come after the defaults in this sequence, and each key
						// is removed before it is added. So a request header replaces a default
						// header with the same name.
						foreach (var header in DefaultHeaders.Concat(request.Headers))
						{
							message.Headers.Remove(header.Key);
							message.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
						var body = MarshallBody(request.Body);
						if (body != null)
						{
							message.Content = new ByteArrayContent(body);
							// Content-Type is only set when there is a body.
							message.Content.Headers.TryAddWithoutValidation("Content-Type", ContentType);
						}
						using (var answer = await s_Http.SendAsync(message, timer.Token))
						{
							// Header names are matched case-insensitively, and a header with
							// several values is joined with ", ".
							var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
							foreach (var h in answer.Headers.Concat(answer.Content.Headers))
								headers[h.Key] = string.Join(", ", h.Value);
							var raw = await answer.Content.ReadAsByteArrayAsync();
							var response = new RestResponse(request, answer.StatusCode, raw, headers, null, false);
							// Any status code, 4xx and 5xx included, reaches this point and
							// returns a parsed response. Only transport failures go to the catch
							// blocks.
							response.Body = MediaType != null ? MediaType.ParseResponseStream(response) : System.Text.Encoding.UTF8.GetString(raw);
							return response;
						}
					}
				}
				catch (OperationCanceledException e)
				{
					// If the caller's token was not cancelled, the linked source must have fired
					// through CancelAfter, so this counts as a timeout. The error becomes a
					// TimeoutException, and the response is flagged as timed out.
					bool timedOut = !cancelled.IsCancellationRequested;
					var error = timedOut ? new TimeoutException(string.Format("{0} {1} timed out after {2} ms", request.Method, request.Path, timeout), e) : (Exception)e;
					return new RestResponse(request, 0, null, null, error, timedOut);
				}
				catch (Exception e)
				{
					// Any other failure, such as a connection failure, gets status 0, a null body
					// and timedOut false.
					return new RestResponse(request, 0, null, null, e, false);
				}
			}
		}
	}
}
