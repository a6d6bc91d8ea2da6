/*
 * A request described only by its lowercase path string.
 */
namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public interface IRequest
	{

		string path { get; }
	}
}
