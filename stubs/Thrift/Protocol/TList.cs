// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Protocol
{
    /// <summary>
    /// A list header: the type of the elements and how many follow.
    /// </summary>
    public struct TList
    {
        public TList(TType elementType, int count)
        {
            ElementType = elementType;
            Count = count;
        }

        public TType ElementType { get; private set; }

        public int Count { get; private set; }
    }
}
