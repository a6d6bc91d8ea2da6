// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using Thrift.Protocol;

namespace Thrift
{
    /// <summary>
    /// Handles calls read from one protocol and writes the answers to the other. Process returns
    /// false when the client's session should end.
    /// </summary>
    public interface TProcessor
    {
        bool Process(TProtocol iprot, TProtocol oprot);
    }
}
