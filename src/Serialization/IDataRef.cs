/*
 * Reference carrying only a lowercase string id, like IData.
 */
namespace BridaFen.Serialization
{

	public interface IDataRef
	{

		string id { get; }
	}
}
