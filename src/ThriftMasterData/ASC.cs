/*
 * Carries the large and small icon names of an ASC entry and reads or writes them as Thrift fields
 * 1 and 2. Each property setter raises its __isset flag, and Read fills the properties through
 * those setters. Write and ToString emit a string only when its flag is set and the value is
 * non-null. A field absent from the input leaves its property null and its flag false, so a
 * read-then-write round trip keeps the same set of fields.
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
  /// Thrift struct for one ASC currency entry: its large and small icon names.
  /// </summary>
  [Serializable]
  public class ASC : TAbstractBase, TBase
  {
    private string _iconStringLarge;
    private string _iconStringSmall;

    public Isset __isset;

    public ASC() {
    }

    public string IconStringLarge {
      get {
        return _iconStringLarge;
      }
      // Assigning null still marks the field as set. Write and ToString then skip it through their
      // null checks rather than through the flag.
      set {
        __isset.iconStringLarge = true;
        this._iconStringLarge = value;
      }
    }

    public string IconStringSmall {
      get {
        return _iconStringSmall;
      }
      set {
        __isset.iconStringSmall = true;
        this._iconStringSmall = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool iconStringLarge;
      public bool iconStringSmall;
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
            // A field with ID 1 but a non-string type is skipped rather than read, leaving
            // IconStringLarge unchanged.
            if (field.Type == TType.String) {
              IconStringLarge = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              IconStringSmall = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Must follow every ReadFieldBegin, including skipped fields, to keep the protocol's field
        // framing balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ASC");
      oprot.WriteStructBegin(struc);
      // One TField is reused for both fields. Each block sets Name, Type and ID before writing, so
      // no value carries over from the previous field.
      TField field = new TField();
      if (IconStringLarge != null && __isset.iconStringLarge) {
        field.Name = "iconStringLarge";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(IconStringLarge);
        oprot.WriteFieldEnd();
      }
      if (IconStringSmall != null && __isset.iconStringSmall) {
        field.Name = "iconStringSmall";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(IconStringSmall);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ASC(");
      bool __first = true;
      if (IconStringLarge != null && __isset.iconStringLarge) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IconStringLarge: ");
        __sb.Append(IconStringLarge);
      }
      if (IconStringSmall != null && __isset.iconStringSmall) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IconStringSmall: ");
        __sb.Append(IconStringSmall);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
