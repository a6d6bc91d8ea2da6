// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// Reads and writes Thrift values on a transport. Each Begin is paired with its End, and a
    /// struct's fields end with WriteFieldStop on the writing side and a Stop field on the reading
    /// side. Strings are UTF-8 and go on the wire as binary.
    /// </summary>
    public abstract class TProtocol
    {
        /// <summary>
        /// Lengths up to this are read into one array at once; longer ones grow with the bytes
        /// that actually arrive, so a corrupt length fails at the end of the data rather than by
        /// asking for a huge array.
        /// </summary>
        private const int ReadChunk = 1 << 20;

        protected readonly TTransport trans;

        protected TProtocol(TTransport trans)
        {
            this.trans = trans;
        }

        public TTransport Transport
        {
            get { return trans; }
        }

        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteMapBegin(TMap map);
        public abstract void WriteMapEnd();
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteSetBegin(TSet set);
        public abstract void WriteSetEnd();
        public abstract void WriteBool(bool b);
        public abstract void WriteByte(sbyte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteDouble(double d);
        public abstract void WriteBinary(byte[] b);

        public void WriteString(string s)
        {
            WriteBinary(Encoding.UTF8.GetBytes(s));
        }

        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract TSet ReadSetBegin();
        public abstract void ReadSetEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract byte[] ReadBinary();

        public string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBinary());
        }

        /// <summary>
        /// Reads exactly length bytes from the transport.
        /// </summary>
        protected byte[] ReadBytes(int length)
        {
            CheckSize(length);
            if (length <= ReadChunk)
            {
                byte[] all = new byte[length];
                trans.ReadAll(all, 0, length);
                return all;
            }
            byte[] buf = new byte[ReadChunk];
            int have = 0;
            while (have < length)
            {
                if (have == buf.Length)
                {
                    Array.Resize(ref buf, (int)Math.Min((long)buf.Length * 2, length));
                }
                int n = Math.Min(buf.Length - have, length - have);
                trans.ReadAll(buf, have, n);
                have += n;
            }
            return buf;
        }

        /// <summary>
        /// Throws NEGATIVE_SIZE for a length or count below zero.
        /// </summary>
        protected static void CheckSize(int size)
        {
            if (size < 0)
            {
                throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative length or count: " + size);
            }
        }
    }
}
