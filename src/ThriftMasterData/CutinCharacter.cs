/*
 * Holds one cut-in character record as a single optional integer field and moves it to and from a
 * Thrift protocol. The Id setter records presence in __isset, and Read fills the object through
 * that setter. Write and ToString emit the id only when that flag is set, so an untouched instance
 * serializes as an empty struct.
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
  /// Thrift struct for one character of the dialogue cut-ins.
  /// </summary>
  [Serializable]
  public class CutinCharacter : TAbstractBase, TBase
  {
    private int _id;

    /// <summary>
    /// Presence flags, all false after construction; the Id setter is what raises them, and nothing
    /// in this class clears them.
    /// </summary>
    public Isset __isset;

    public CutinCharacter() {
    }

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool id;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The Stop marker is the only exit from the loop.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              // A field 1 sent with any wire type other than I32 is skipped, so Id and its flag
              // keep whatever they held before Read.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CutinCharacter");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CutinCharacter(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
