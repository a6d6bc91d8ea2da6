/*
 * Contract describing a client service's name, base URI, base path and features.
 */
using System.Collections.Generic;

namespace BridaFen.EvreRix.Endpoints
{
	public interface IBaseClientService
	{
		string Name { get; }
		string BaseUri { get; }
		string BasePath { get; }
		IList<string> Features { get; }

	}
}
