using BridaFen.EvreRix;
using Newtonsoft.Json;
using System;
using UnityEngine;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace BridaFen.Robocon.Services.MediaTypes
{
	/// <summary>
	/// Custom MediaType class for handling master data response.
	/// Doesn't parse the response. Instead returns the raw response bytes.
	/// </summary>
	class MasterDataMediaType : MediaType
	{
		/// <summary>
		/// Nothing inside this class reads or writes this field.
		/// </summary>
		public static int increment = 1;

		/// <summary>
		/// Marshall the specified object.
		/// </summary>
		/// <param name="o">Object</param>
		public object Marshall(object o)
		{
			return o;
		}

		/// <summary>
		/// Unmarshall the specified response.
		/// </summary>
		/// <param name="response">Response</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T Unmarshall<T>(RestResponse response)
		{
			// Unmarshall does not parse the response. Callers take the raw bytes from
			// ParseResponseStream.
			return default(T);
		}

		/// <summary>
		/// Parses the response stream.
		/// </summary>
		/// <returns>The bytes read from the response stream.</returns>
		/// <param name="response">Response.</param>
		public object ParseResponseStream(RestResponse response)
		{
			// If reading fails, the error is logged and the method returns null instead of
			// throwing.
			try
			{
				return ReadFully(response.Stream);
			}
			catch (Exception e)
			{
				Debug.Log(string.Format("[MasterDataMediaType].ParseResponseStream -- ***** ERROR READING RESPONSE STREAM FOR MASTER DATA ***** Message: {0} Stack: {1}", e.Message, e.StackTrace));
			}
			return null;
		}

		public byte[] ReadFully(Stream stream)
		{
			// The stream is read in 32 KB chunks until Read returns 0, so any length works. An
			// empty stream gives an empty array.
			byte[] buffer = new byte[0x8000];
			using (MemoryStream ms = new MemoryStream())
			{
				while (true)
				{
					int read = stream.Read(buffer, 0, buffer.Length);
					if (read <= 0)
						return ms.ToArray();
					ms.Write(buffer, 0, read);
				}
			}
		}
	}
}
