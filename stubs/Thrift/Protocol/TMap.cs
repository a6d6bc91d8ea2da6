// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Protocol
{
    /// <summary>
    /// A map header: the key and value types and how many entries follow. An empty map read from
    /// the compact protocol carries no types, and both read back as Stop.
    /// </summary>
    public struct TMap
    {
        public TMap(TType keyType, TType valueType, int count)
        {
            KeyType = keyType;
            ValueType = valueType;
            Count = count;
        }

        public TType KeyType { get; private set; }

        public TType ValueType { get; private set; }

        public int Count { get; private set; }
    }
}
