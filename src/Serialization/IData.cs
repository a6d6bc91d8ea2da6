/*
 * Data item identified by a lowercase string id, the same shape as IDataRef.
 */
namespace BridaFen.Serialization
{

	public interface IData
	{

		string id { get; }
	}
}
