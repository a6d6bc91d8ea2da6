/*
 * Converts objects to strings and back, and exposes its data context.
 */
namespace BridaFen.Serialization
{
	public interface ISerializer
	{

		IDataContext dataContext { get; }

		string Serialize(object obj);

		T Deserialize<T>(string content);
	}
}
