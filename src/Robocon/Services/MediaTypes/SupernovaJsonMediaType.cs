/*
 * Converts request and response bodies to and from JSON text with Newtonsoft.Json. Marshall
 * returns the serialized string, ParseResponseStream reads the whole response stream as text, and
 * Unmarshall deserializes the response body, which must be a string.
 */
using System;
using BridaFen.EvreRix;
using Newtonsoft.Json;
using UnityEngine;

namespace BridaFen.Robocon.Services.MediaTypes
{
    class SupernovaJsonMediaType : MediaType
    {
        public object Marshall(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public T Unmarshall<T>(RestResponse response)
        {
            T result = default(T);

            try
            {
                // On any failure, including a body that is not a string, the error is logged and
                // default(T) is returned, for example null for reference types.
                result = JsonConvert.DeserializeObject<T>((string) response.Body);
            }
            catch (Exception e)
            {
                Debug.Log(string.Format("[SupernovaJsonMediaType].Unmarshall -- ***** ERROR PARSING JSON RESPONSE ***** Exception: Message {0}, Stack Trace {1} ", e.Message, e.StackTrace));
            }

            return result;
        }

        public object ParseResponseStream(RestResponse response)
        {
            string data = string.Empty;
            try
            {
                // Disposing the reader also closes the response stream.
                using (var streamReader = new System.IO.StreamReader(response.Stream))
                {
                    data = streamReader.ReadToEnd();
                }
            }
            catch (JsonSerializationException e)
            {
                Debug.Log(string.Format("[SupernovaJsonMediaType].ParseResponseStream -- ***** ERROR READING RESPONSE STREAM *****JSON parse error: data {0}", data));
                Debug.LogException(e);
            }

            return data;
        }
    }
}
