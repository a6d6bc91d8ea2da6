/*
 * Implements the Thrift struct contract with no fields at all, so it can only round-trip as an
 * empty struct.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one arena matchmaking row. The game reads none of its fields.
  /// </summary>
  [Serializable]
  public class ArenaMatchmaking : TAbstractBase, TBase
  {

    public Isset __isset;

    public ArenaMatchmaking() {
    }

    [Serializable]
    public struct Isset {
    }

    /// <summary>
    /// Every incoming field is skipped, whatever its id, so Read only moves the stream past the
    /// struct and stores nothing.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits just the struct frame and the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ArenaMatchmaking");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// The result is always ArenaMatchmaking().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ArenaMatchmaking(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
