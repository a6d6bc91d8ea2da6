/*
 * Contract describing one REST call: method name, path, HTTP method and body.
 */
namespace BridaFen.EvreRix.Endpoints
{
	public interface IBaseClientRequest
	{
		string MethodName { get; }
		string RestPath { get; }
		string HttpMethod { get; }

		object GetBody ();
	}
}
