// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Transport
{
    /// <summary>
    /// Wraps a client's transport for a server; this one returns it unchanged.
    /// </summary>
    public class TTransportFactory
    {
        public virtual TTransport GetTransport(TTransport trans)
        {
            return trans;
        }
    }
}
