// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// Makes a protocol over a transport, for a server that gets a new transport per client.
    /// </summary>
    public interface TProtocolFactory
    {
        TProtocol GetProtocol(TTransport trans);
    }
}
