/*
 * Holds a single string, Grids, and reads and writes it as Thrift field 1. Its setter raises
 * __isset.grids. Write and ToString include the string only when that flag is set and the value is
 * not null, so assigning null marks the field set yet it never goes to the wire.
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
  /// Thrift struct for one grid pattern, encoded as a string of cells.
  /// </summary>
  [Serializable]
  public class GridPattern : TAbstractBase, TBase
  {
    private string _grids;

    public Isset __isset;

    public GridPattern() {
    }

    public string Grids {
      get {
        return _grids;
      }
      set {
        __isset.grids = true;
        this._grids = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool grids;
    }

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
          case 1:
            // Only a String-typed field 1 fills Grids; anything else is skipped and leaves Grids
            // as it was.
            if (field.Type == TType.String) {
              Grids = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for skipped fields too, keeping each ReadFieldBegin paired with its end.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GridPattern");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Grids != null && __isset.grids) {
        field.Name = "grids";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Grids);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GridPattern(");
      // With Grids absent the result is "GridPattern()". Otherwise the raw string is appended
      // without quoting or escaping.
      bool __first = true;
      if (Grids != null && __isset.grids) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grids: ");
        __sb.Append(Grids);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
