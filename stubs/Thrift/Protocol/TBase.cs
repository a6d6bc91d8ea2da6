// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Protocol
{
    /// <summary>
    /// A generated struct that can write itself.
    /// </summary>
    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }

    /// <summary>
    /// A generated struct that can also read itself, filling the instance from the protocol.
    /// </summary>
    public interface TBase : TAbstractBase
    {
        void Read(TProtocol iprot);
    }
}
