// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System;
using System.Collections.Generic;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// The compact protocol. i16, i32 and i64 are zigzag-encoded and written as unsigned LEB128
    /// varints; a byte is one byte; a double is its 8 IEEE bytes little-endian; binary and strings
    /// are a varint length and the bytes.
    /// A field header is one byte, the id's delta from the previous field of the same struct in
    /// the high nibble (1 to 15) and the compact type in the low nibble; when the delta does not
    /// fit, the high nibble is 0 and the id follows as a zigzag varint i16. A bool field has no
    /// value after its header: its type nibble is 1 for true and 2 for false. A struct ends with a
    /// 0 byte, and each struct counts its deltas from 0, so the enclosing struct's last id is kept
    /// on a stack while a nested one is read or written.
    /// A list or set header is one byte, the size in the high nibble when it is 14 or less and the
    /// element type in the low nibble; for larger sizes the high nibble is 15 and the size follows
    /// as a varint. A map header is a varint count and, when it is not 0, one byte with the key
    /// type in the high nibble and the value type in the low one. A bool element is one byte, 1
    /// for true and 0 for false.
    /// </summary>
    public class TCompactProtocol : TProtocol
    {
        private const byte CStop = 0;
        private const byte CTrue = 1;
        private const byte CFalse = 2;
        private const byte CByte = 3;
        private const byte CI16 = 4;
        private const byte CI32 = 5;
        private const byte CI64 = 6;
        private const byte CDouble = 7;
        private const byte CBinary = 8;
        private const byte CList = 9;
        private const byte CSet = 10;
        private const byte CMap = 11;
        private const byte CStruct = 12;

        private readonly byte[] buf = new byte[10];
        private readonly Stack<short> lastFieldIds = new Stack<short>();
        private short lastFieldId;

        /// <summary>
        /// A bool field whose header waits for WriteBool, which puts the value in it.
        /// </summary>
        private TField? pendingBoolField;

        /// <summary>
        /// The value of a bool field whose header was just read, for the ReadBool that follows.
        /// </summary>
        private bool? pendingBoolValue;

        public TCompactProtocol(TTransport trans) : base(trans)
        {
        }

        public override void WriteStructBegin(TStruct struc)
        {
            lastFieldIds.Push(lastFieldId);
            lastFieldId = 0;
        }

        public override void WriteStructEnd()
        {
            lastFieldId = lastFieldIds.Pop();
        }

        public override void WriteFieldBegin(TField field)
        {
            if (field.Type == TType.Bool)
            {
                pendingBoolField = field;
            }
            else
            {
                WriteFieldHeader(field.ID, ToCompact(field.Type));
            }
        }

        public override void WriteFieldEnd()
        {
        }

        public override void WriteFieldStop()
        {
            WriteRaw(CStop);
        }

        public override void WriteMapBegin(TMap map)
        {
            WriteVarint((uint)map.Count);
            if (map.Count != 0)
            {
                WriteRaw((byte)(ToCompact(map.KeyType) << 4 | ToCompact(map.ValueType)));
            }
        }

        public override void WriteMapEnd()
        {
        }

        public override void WriteListBegin(TList list)
        {
            WriteCollectionHeader(list.ElementType, list.Count);
        }

        public override void WriteListEnd()
        {
        }

        public override void WriteSetBegin(TSet set)
        {
            WriteCollectionHeader(set.ElementType, set.Count);
        }

        public override void WriteSetEnd()
        {
        }

        public override void WriteBool(bool b)
        {
            if (pendingBoolField.HasValue)
            {
                WriteFieldHeader(pendingBoolField.Value.ID, b ? CTrue : CFalse);
                pendingBoolField = null;
            }
            else
            {
                WriteRaw(b ? (byte)1 : (byte)0);
            }
        }

        public override void WriteByte(sbyte b)
        {
            WriteRaw((byte)b);
        }

        public override void WriteI16(short i16)
        {
            WriteVarint(ZigZag(i16));
        }

        public override void WriteI32(int i32)
        {
            WriteVarint(ZigZag(i32));
        }

        public override void WriteI64(long i64)
        {
            WriteVarint(ZigZag(i64));
        }

        public override void WriteDouble(double d)
        {
            long bits = BitConverter.DoubleToInt64Bits(d);
            for (int i = 0; i < 8; i++)
            {
                buf[i] = (byte)(bits >> (8 * i));
            }
            trans.Write(buf, 0, 8);
        }

        public override void WriteBinary(byte[] b)
        {
            WriteVarint((uint)b.Length);
            trans.Write(b, 0, b.Length);
        }

        public override TStruct ReadStructBegin()
        {
            lastFieldIds.Push(lastFieldId);
            lastFieldId = 0;
            return new TStruct(string.Empty);
        }

        public override void ReadStructEnd()
        {
            lastFieldId = lastFieldIds.Pop();
        }

        public override TField ReadFieldBegin()
        {
            pendingBoolValue = null;
            byte header = ReadRaw();
            if (header == CStop)
            {
                return new TField(string.Empty, TType.Stop, 0);
            }
            int delta = header >> 4;
            byte compactType = (byte)(header & 0x0F);
            short id = delta == 0 ? ReadI16() : (short)(lastFieldId + delta);
            TType type = FromCompact(compactType);
            if (type == TType.Stop)
            {
                throw new TProtocolException(TProtocolException.INVALID_DATA, "Field " + id + " has the stop type");
            }
            if (type == TType.Bool)
            {
                pendingBoolValue = compactType == CTrue;
            }
            lastFieldId = id;
            return new TField(string.Empty, type, id);
        }

        public override void ReadFieldEnd()
        {
        }

        public override TMap ReadMapBegin()
        {
            int count = ReadSize();
            if (count == 0)
            {
                return new TMap(TType.Stop, TType.Stop, 0);
            }
            byte types = ReadRaw();
            return new TMap(FromCompact((byte)(types >> 4)), FromCompact((byte)(types & 0x0F)), count);
        }

        public override void ReadMapEnd()
        {
        }

        public override TList ReadListBegin()
        {
            TType elementType;
            int count = ReadCollectionHeader(out elementType);
            return new TList(elementType, count);
        }

        public override void ReadListEnd()
        {
        }

        public override TSet ReadSetBegin()
        {
            TType elementType;
            int count = ReadCollectionHeader(out elementType);
            return new TSet(elementType, count);
        }

        public override void ReadSetEnd()
        {
        }

        /// <summary>
        /// A bool field's value comes from its header. An element byte other than 1 reads as
        /// false, so writers that put 2 for false read back the same.
        /// </summary>
        public override bool ReadBool()
        {
            if (pendingBoolValue.HasValue)
            {
                bool value = pendingBoolValue.Value;
                pendingBoolValue = null;
                return value;
            }
            return ReadRaw() == 1;
        }

        public override sbyte ReadByte()
        {
            return (sbyte)ReadRaw();
        }

        public override short ReadI16()
        {
            return (short)UnZigZag(ReadVarint32());
        }

        public override int ReadI32()
        {
            return UnZigZag(ReadVarint32());
        }

        public override long ReadI64()
        {
            ulong n = ReadVarint(10);
            return (long)(n >> 1) ^ -(long)(n & 1);
        }

        public override double ReadDouble()
        {
            trans.ReadAll(buf, 0, 8);
            long bits = 0;
            for (int i = 7; i >= 0; i--)
            {
                bits = (bits << 8) | buf[i];
            }
            return BitConverter.Int64BitsToDouble(bits);
        }

        public override byte[] ReadBinary()
        {
            return ReadBytes(ReadSize());
        }

        private void WriteFieldHeader(short id, byte compactType)
        {
            int delta = id - lastFieldId;
            if (delta > 0 && delta <= 15)
            {
                WriteRaw((byte)(delta << 4 | compactType));
            }
            else
            {
                WriteRaw(compactType);
                WriteI16(id);
            }
            lastFieldId = id;
        }

        private void WriteCollectionHeader(TType elementType, int count)
        {
            byte compactType = ToCompact(elementType);
            if (count <= 14)
            {
                WriteRaw((byte)(count << 4 | compactType));
            }
            else
            {
                WriteRaw((byte)(0xF0 | compactType));
                WriteVarint((uint)count);
            }
        }

        private int ReadCollectionHeader(out TType elementType)
        {
            byte header = ReadRaw();
            elementType = FromCompact((byte)(header & 0x0F));
            int count = header >> 4;
            return count == 15 ? ReadSize() : count;
        }

        /// <summary>
        /// Reads a varint length or count; one past int.MaxValue comes out negative and is refused.
        /// </summary>
        private int ReadSize()
        {
            int size = (int)ReadVarint32();
            CheckSize(size);
            return size;
        }

        private void WriteRaw(byte b)
        {
            buf[0] = b;
            trans.Write(buf, 0, 1);
        }

        private byte ReadRaw()
        {
            trans.ReadAll(buf, 0, 1);
            return buf[0];
        }

        private void WriteVarint(ulong n)
        {
            int length = 0;
            while (n >= 0x80)
            {
                buf[length++] = (byte)(n | 0x80);
                n >>= 7;
            }
            buf[length++] = (byte)n;
            trans.Write(buf, 0, length);
        }

        private uint ReadVarint32()
        {
            ulong n = ReadVarint(5);
            if (n > uint.MaxValue)
            {
                throw new TProtocolException(TProtocolException.INVALID_DATA, "Varint wider than 32 bits");
            }
            return (uint)n;
        }

        /// <summary>
        /// Reads an unsigned LEB128 varint of at most maxBytes bytes (5 for 32 bits, 10 for 64).
        /// </summary>
        private ulong ReadVarint(int maxBytes)
        {
            ulong result = 0;
            for (int i = 0; i < maxBytes; i++)
            {
                byte b = ReadRaw();
                result |= (ulong)(b & 0x7F) << (7 * i);
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new TProtocolException(TProtocolException.INVALID_DATA, "Varint longer than " + maxBytes + " bytes");
        }

        private static uint ZigZag(int n)
        {
            return (uint)((n << 1) ^ (n >> 31));
        }

        private static ulong ZigZag(long n)
        {
            return (ulong)((n << 1) ^ (n >> 63));
        }

        private static int UnZigZag(uint n)
        {
            return (int)(n >> 1) ^ -(int)(n & 1);
        }

        private static byte ToCompact(TType type)
        {
            switch (type)
            {
                case TType.Bool: return CTrue;
                case TType.Byte: return CByte;
                case TType.I16: return CI16;
                case TType.I32: return CI32;
                case TType.I64: return CI64;
                case TType.Double: return CDouble;
                case TType.String: return CBinary;
                case TType.List: return CList;
                case TType.Set: return CSet;
                case TType.Map: return CMap;
                case TType.Struct: return CStruct;
                default: throw new TProtocolException(TProtocolException.INVALID_DATA, "No compact type for " + type);
            }
        }

        private static TType FromCompact(byte compactType)
        {
            switch (compactType)
            {
                case CStop: return TType.Stop;
                case CTrue:
                case CFalse: return TType.Bool;
                case CByte: return TType.Byte;
                case CI16: return TType.I16;
                case CI32: return TType.I32;
                case CI64: return TType.I64;
                case CDouble: return TType.Double;
                case CBinary: return TType.String;
                case CList: return TType.List;
                case CSet: return TType.Set;
                case CMap: return TType.Map;
                case CStruct: return TType.Struct;
                default: throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown compact type " + compactType);
            }
        }
    }
}
