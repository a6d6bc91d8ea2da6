using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace BridaFen.EvreRix
{
	/// <summary>
	/// The answer to a request. A request that got no answer has status 0 and an Error; TimedOut
	/// tells a timeout apart from a failed connection.
	/// </summary>
	public class RestResponse
	{
		readonly byte[] _raw;

		public RestResponse(RestRequest originalRequest, HttpStatusCode statusCode, byte[] raw, Dictionary<string, string> headers, Exception error, bool timedOut)
		{
			OriginalRequest = originalRequest;
			StatusCode = statusCode;
			_raw = raw ?? new byte[0];
			Headers = headers ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			Error = error;
			TimedOut = timedOut;
		}

		protected RestResponse(RestResponse response)
			: this(response.OriginalRequest, response.StatusCode, response._raw, response.Headers, response.Error, response.TimedOut)
		{
			Body = response.Body;
		}

		public RestRequest OriginalRequest { get; private set; }

		public HttpStatusCode StatusCode { get; private set; }

		public Dictionary<string, string> Headers { get; private set; }

		public Exception Error { get; private set; }

		public bool TimedOut { get; private set; }

		/// <summary>
		/// The body as the media type parsed it (text for JSON).
		/// </summary>
		public object Body { get; set; }

		public byte[] RawBody
		{
			get { return _raw; }
		}

		/// <summary>
		/// Each read gives a new stream at the start of the body.
		/// </summary>
		public Stream Stream
		{
			get { return new MemoryStream(_raw, false); }
		}

		public bool IsSuccessful
		{
			get { return Error == null && (int)StatusCode >= 200 && (int)StatusCode < 300; }
		}
	}
}
