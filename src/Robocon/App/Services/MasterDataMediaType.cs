/*
 * Passes outgoing objects through unchanged and reads a response body into a raw byte array
 * instead of parsing it. If reading fails, the error is logged and null is returned. Unmarshall is
 * not used for conversion and returns the default of T.
 */
using System;
using System.IO;
using BridaFen.EvreRix;
using UnityEngine;
namespace BridaFen.Robocon.App.Services
{
    internal class MasterDataMediaType : MediaType
    {
        public static int increment = 1;


		public MasterDataMediaType ()
		{

		}

		public object Marshall(object o)
		{
			return o;
		}

		public T Unmarshall<T>(RestResponse response)
		{
			return default(T);
		}

		public object ParseResponseStream(RestResponse response)
		{
			try
			{
				return ReadFully(response.Stream);
			}
			catch(System.Exception e)
			{
				Debug.Log (string.Format("[MasterDataMediaType].ParseResponseStream -- ***** ERROR READING RESPONSE STREAM FOR MASTER DATA ***** Message: {0} Stack: {1}", e.Message, e.StackTrace));
			}
			return null;
		}

		public byte[] ReadFully(Stream stream) {
			byte[] buffer = new byte[32768];
			using (MemoryStream ms = new MemoryStream())
			{
				while (true)
				{
					// Read returning 0 marks the end of the stream. Each chunk of up to 32768
					// bytes is appended, so a 70000-byte body takes three writes before the final
					// empty read.
					int read = stream.Read (buffer, 0, buffer.Length);
					if (read <= 0)
						return ms.ToArray ();
					ms.Write (buffer, 0, read);
				}
			}
		}

    }
}
