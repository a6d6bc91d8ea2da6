// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;

namespace Thrift
{
    /// <summary>
    /// Base of the exceptions that the runtime throws.
    /// </summary>
    public class TException : Exception
    {
        public TException(string message) : base(message)
        {
        }
    }
}
