// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Server
{
    /// <summary>
    /// Base of the servers: what a server serves with, set once by the constructor. Serve blocks
    /// and handles clients until Stop.
    /// </summary>
    public abstract class TServer
    {
        public delegate void LogDelegate(string message);

        protected readonly TProcessor processor;
        protected readonly TServerTransport serverTransport;
        protected readonly TTransportFactory inputTransportFactory;
        protected readonly TTransportFactory outputTransportFactory;
        protected readonly TProtocolFactory inputProtocolFactory;
        protected readonly TProtocolFactory outputProtocolFactory;
        protected readonly LogDelegate logDelegate;

        protected TServer(TProcessor processor,
                          TServerTransport serverTransport,
                          TTransportFactory inputTransportFactory,
                          TTransportFactory outputTransportFactory,
                          TProtocolFactory inputProtocolFactory,
                          TProtocolFactory outputProtocolFactory,
                          LogDelegate logDelegate)
        {
            this.processor = processor;
            this.serverTransport = serverTransport;
            this.inputTransportFactory = inputTransportFactory;
            this.outputTransportFactory = outputTransportFactory;
            this.inputProtocolFactory = inputProtocolFactory;
            this.outputProtocolFactory = outputProtocolFactory;
            this.logDelegate = logDelegate;
        }

        public abstract void Serve();

        public abstract void Stop();

        /// <summary>
        /// Writes the message to standard error.
        /// </summary>
        protected static void DefaultLogDelegate(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
