// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// The binary protocol: integers big-endian in their full width, a double as its 8 IEEE bytes
    /// big-endian, a bool as one byte 1 or 0, binary and strings as an i32 length and the bytes.
    /// A field is its type byte and i16 id, and a struct ends with a Stop byte. A map header is
    /// the key and value type bytes and an i32 count; a list or set header the element type byte
    /// and an i32 count. Struct begin and end, and every container end, write nothing.
    /// </summary>
    public class TBinaryProtocol : TProtocol
    {
        private readonly byte[] buf = new byte[8];

        public TBinaryProtocol(TTransport trans) : base(trans)
        {
        }

        /// <summary>
        /// Unlike the Apache factory, which also has a constructor taking strictRead and
        /// strictWrite flags, this one has only the default form.
        /// </summary>
        public class Factory : TProtocolFactory
        {
            public TProtocol GetProtocol(TTransport trans)
            {
                return new TBinaryProtocol(trans);
            }
        }

        public override void WriteStructBegin(TStruct struc)
        {
        }

        public override void WriteStructEnd()
        {
        }

        public override void WriteFieldBegin(TField field)
        {
            WriteType(field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd()
        {
        }

        public override void WriteFieldStop()
        {
            WriteType(TType.Stop);
        }

        public override void WriteMapBegin(TMap map)
        {
            WriteType(map.KeyType);
            WriteType(map.ValueType);
            WriteI32(map.Count);
        }

        public override void WriteMapEnd()
        {
        }

        public override void WriteListBegin(TList list)
        {
            WriteType(list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd()
        {
        }

        public override void WriteSetBegin(TSet set)
        {
            WriteType(set.ElementType);
            WriteI32(set.Count);
        }

        public override void WriteSetEnd()
        {
        }

        public override void WriteBool(bool b)
        {
            WriteByte(b ? (sbyte)1 : (sbyte)0);
        }

        public override void WriteByte(sbyte b)
        {
            buf[0] = (byte)b;
            trans.Write(buf, 0, 1);
        }

        public override void WriteI16(short i16)
        {
            WriteBigEndian(i16, 2);
        }

        public override void WriteI32(int i32)
        {
            WriteBigEndian(i32, 4);
        }

        public override void WriteI64(long i64)
        {
            WriteBigEndian(i64, 8);
        }

        public override void WriteDouble(double d)
        {
            WriteBigEndian(BitConverter.DoubleToInt64Bits(d), 8);
        }

        public override void WriteBinary(byte[] b)
        {
            WriteI32(b.Length);
            trans.Write(b, 0, b.Length);
        }

        public override TStruct ReadStructBegin()
        {
            return new TStruct(string.Empty);
        }

        public override void ReadStructEnd()
        {
        }

        public override TField ReadFieldBegin()
        {
            TType type = ReadType();
            if (type == TType.Stop)
            {
                return new TField(string.Empty, TType.Stop, 0);
            }
            return new TField(string.Empty, type, ReadI16());
        }

        public override void ReadFieldEnd()
        {
        }

        public override TMap ReadMapBegin()
        {
            TType keyType = ReadType();
            TType valueType = ReadType();
            int count = ReadI32();
            CheckSize(count);
            return new TMap(keyType, valueType, count);
        }

        public override void ReadMapEnd()
        {
        }

        public override TList ReadListBegin()
        {
            TType elementType = ReadType();
            int count = ReadI32();
            CheckSize(count);
            return new TList(elementType, count);
        }

        public override void ReadListEnd()
        {
        }

        public override TSet ReadSetBegin()
        {
            TType elementType = ReadType();
            int count = ReadI32();
            CheckSize(count);
            return new TSet(elementType, count);
        }

        public override void ReadSetEnd()
        {
        }

        public override bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public override sbyte ReadByte()
        {
            trans.ReadAll(buf, 0, 1);
            return (sbyte)buf[0];
        }

        public override short ReadI16()
        {
            return (short)ReadBigEndian(2);
        }

        public override int ReadI32()
        {
            return (int)ReadBigEndian(4);
        }

        public override long ReadI64()
        {
            return ReadBigEndian(8);
        }

        public override double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadBigEndian(8));
        }

        public override byte[] ReadBinary()
        {
            return ReadBytes(ReadI32());
        }

        private void WriteType(TType type)
        {
            WriteByte((sbyte)type);
        }

        private TType ReadType()
        {
            return (TType)(byte)ReadByte();
        }

        private void WriteBigEndian(long value, int width)
        {
            for (int i = width - 1; i >= 0; i--)
            {
                buf[i] = (byte)value;
                value >>= 8;
            }
            trans.Write(buf, 0, width);
        }

        private long ReadBigEndian(int width)
        {
            trans.ReadAll(buf, 0, width);
            long value = 0;
            for (int i = 0; i < width; i++)
            {
                value = (value << 8) | buf[i];
            }
            return value;
        }
    }
}
