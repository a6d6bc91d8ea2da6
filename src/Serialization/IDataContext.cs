/*
 * Disposable registry of per-Type accessors that map a string id to IData; Get takes a type and an
 * id.
 */
using System;

namespace BridaFen.Serialization
{

	public interface IDataContext : IDisposable
	{

		IData Get(Type type, string id);

		bool Register(Type type, Func<string, IData> dataAccessor);

		bool Unregister(Type type, Func<string, IData> dataAccessor);
	}
}
