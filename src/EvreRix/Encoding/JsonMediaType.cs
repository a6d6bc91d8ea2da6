using System.IO;
using Newtonsoft.Json;

namespace BridaFen.EvreRix.Encoding
{
	/// <summary>
	/// JSON bodies through Newtonsoft: objects are marshalled to JSON text, and responses are read as
	/// text and unmarshalled from it.
	/// </summary>
	public class JsonMediaType : MediaType
	{
		public object Marshall(object o)
		{
			return JsonConvert.SerializeObject(o);
		}

		public T Unmarshall<T>(RestResponse response)
		{
			return JsonConvert.DeserializeObject<T>((response.Body as string) ?? (string)ParseResponseStream(response));
		}

		public object ParseResponseStream(RestResponse response)
		{
			using (var reader = new StreamReader(response.Stream))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
