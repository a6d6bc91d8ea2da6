namespace BridaFen.EvreRix
{
	/// <summary>
	/// A response with its body read as a T.
	/// </summary>
	public class TypedRestResponse<T> : RestResponse
	{
		readonly T _resource;

		public TypedRestResponse(RestResponse response, T resource) : base(response)
		{
			_resource = resource;
		}

		public T Resource()
		{
			return _resource;
		}
	}
}
