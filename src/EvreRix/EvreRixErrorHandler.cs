/*
 * Contract checking typed or untyped REST responses for errors, returning a bool.
 */
namespace BridaFen.EvreRix 
{
	public interface EvreRixErrorHandler
	{
		bool CheckError<T>(TypedRestResponse<T> restResponse);
        
		bool CheckError(RestResponse restResponse);
        
	}
}
