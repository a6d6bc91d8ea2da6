// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System.IO;
using Thrift.Protocol;

namespace Thrift.Transport
{
    /// <summary>
    /// A transport over bytes in memory: reads the bytes it was made with, or collects what is
    /// written for SerializeCompact.
    /// </summary>
    public class TMemoryBuffer : TTransport
    {
        private readonly MemoryStream stream;

        /// <summary>
        /// Taken and kept only. The game's "secure mode" marks data hidden by ThriftUtility's
        /// Obfuscate, and this runtime decodes nothing: the bytes are read exactly as given.
        /// </summary>
        private readonly bool secured;

        /// <summary>
        /// Reads bytes as they are, whatever secured says; the array is not copied or changed.
        /// </summary>
        public TMemoryBuffer(byte[] bytes, bool secured)
        {
            stream = new MemoryStream(bytes, false);
            this.secured = secured;
        }

        private TMemoryBuffer()
        {
            stream = new MemoryStream();
        }

        /// <summary>
        /// Writes the struct with the compact protocol and returns the bytes.
        /// </summary>
        public static byte[] SerializeCompact(TAbstractBase s)
        {
            TMemoryBuffer buffer = new TMemoryBuffer();
            s.Write(new TCompactProtocol(buffer));
            return buffer.stream.ToArray();
        }

        public override bool IsOpen
        {
            get { return true; }
        }

        public override void Open()
        {
        }

        public override void Close()
        {
        }

        public override int Read(byte[] buf, int off, int len)
        {
            return stream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            stream.Write(buf, off, len);
        }
    }
}
