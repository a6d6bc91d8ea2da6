/*
 * Contract for marshalling objects and for unmarshalling or parsing REST responses.
 */
namespace BridaFen.EvreRix
{
	public interface MediaType
	{
		object Marshall(object o);
		T Unmarshall<T>(RestResponse response);
		object ParseResponseStream(RestResponse response);
	}
}
