// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;

namespace Thrift.Transport
{
    /// <summary>
    /// A byte channel under a protocol. Dispose closes it.
    /// </summary>
    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }

        public abstract void Open();

        public abstract void Close();

        /// <summary>
        /// Reads up to len bytes into buf at off and returns how many were read, 0 at the end.
        /// </summary>
        public abstract int Read(byte[] buf, int off, int len);

        /// <summary>
        /// Reads exactly len bytes, or throws EndOfFile when the data ends first.
        /// </summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = Read(buf, off + got, len - got);
                if (n <= 0)
                {
                    throw new TTransportException(TTransportException.ExceptionType.EndOfFile,
                        "Data ended after " + got + " of " + len + " bytes");
                }
                got += n;
            }
            return got;
        }

        public abstract void Write(byte[] buf, int off, int len);

        public virtual void Flush()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }
}
