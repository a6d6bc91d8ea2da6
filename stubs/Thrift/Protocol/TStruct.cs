// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Protocol
{
    /// <summary>
    /// A struct header. The name is not on the wire.
    /// </summary>
    public struct TStruct
    {
        public TStruct(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
