// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
namespace Thrift.Protocol
{
    public static class TProtocolUtil
    {
        /// <summary>
        /// Nesting deeper than this is taken as corrupt data.
        /// </summary>
        private const int MaxDepth = 64;

        /// <summary>
        /// Reads one value of the given type and drops it, with everything nested in it: a struct
        /// up to and including its Stop field, every entry of a map, list or set. Throws
        /// INVALID_DATA for a type that is not a value type.
        /// </summary>
        public static void Skip(TProtocol prot, TType type)
        {
            Skip(prot, type, MaxDepth);
        }

        private static void Skip(TProtocol prot, TType type, int depth)
        {
            if (depth <= 0)
            {
                throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "Values nested too deep to skip");
            }
            switch (type)
            {
                case TType.Bool:
                    prot.ReadBool();
                    break;
                case TType.Byte:
                    prot.ReadByte();
                    break;
                case TType.I16:
                    prot.ReadI16();
                    break;
                case TType.I32:
                    prot.ReadI32();
                    break;
                case TType.I64:
                    prot.ReadI64();
                    break;
                case TType.Double:
                    prot.ReadDouble();
                    break;
                case TType.String:
                    prot.ReadBinary();
                    break;
                case TType.Struct:
                    prot.ReadStructBegin();
                    while (true)
                    {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        Skip(prot, field.Type, depth - 1);
                        prot.ReadFieldEnd();
                    }
                    prot.ReadStructEnd();
                    break;
                case TType.Map:
                    TMap map = prot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        Skip(prot, map.KeyType, depth - 1);
                        Skip(prot, map.ValueType, depth - 1);
                    }
                    prot.ReadMapEnd();
                    break;
                case TType.List:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Skip(prot, list.ElementType, depth - 1);
                    }
                    prot.ReadListEnd();
                    break;
                case TType.Set:
                    TSet set = prot.ReadSetBegin();
                    for (int i = 0; i < set.Count; i++)
                    {
                        Skip(prot, set.ElementType, depth - 1);
                    }
                    prot.ReadSetEnd();
                    break;
                default:
                    throw new TProtocolException(TProtocolException.INVALID_DATA, "Cannot skip a value of type " + type);
            }
        }
    }
}
