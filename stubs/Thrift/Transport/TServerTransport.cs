// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Transport
{
    /// <summary>
    /// The listening side of a server: Accept waits for the next client and returns its
    /// transport. Close makes a waiting Accept throw a TTransportException.
    /// </summary>
    public abstract class TServerTransport
    {
        public abstract void Listen();

        public abstract TTransport Accept();

        public abstract void Close();
    }
}
