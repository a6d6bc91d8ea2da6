/*
 * Holds one organization record and moves it to and from a Thrift protocol. Each setter raises its
 * flag in __isset, and Read assigns through those setters. Write and ToString emit only flagged
 * fields, with strings also required to be non-null. Nothing else is computed here, so the flags
 * alone decide which of the four fields round-trip.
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
  /// Thrift struct for one pilot organization (MasterData.Organization, keyed by Id). A manufacturer
  /// organization sets ManufactId.
  /// </summary>
  [Serializable]
  public class Organization : TAbstractBase, TBase
  {
    private string _icon;
    private int _id;
    /// <summary>
    /// Starts at 0 with its flag false; the flag, not the value, tells whether ManufactId was ever
    /// set, so a 0 that was read is still sent by Write.
    /// </summary>
    private int _manufactId;
    private string _name;

    /// <summary>
    /// Zero-initialized, so a new instance writes an empty struct until properties are assigned.
    /// </summary>
    public Isset __isset;

    public Organization() {
    }

    public string Icon {
      get {
        return _icon;
      }
      set {
        __isset.icon = true;
        this._icon = value;
      }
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

    public int ManufactId {
      get {
        return _manufactId;
      }
      set {
        __isset.manufactId = true;
        this._manufactId = value;
      }
    }

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool icon;
      public bool id;
      public bool manufactId;
      public bool name;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Reads until the stop marker in any field order; a mismatched wire type or unknown ID is
      // skipped, and fields absent from the stream keep their earlier values and flags.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              ManufactId = iprot.ReadI32();
            } else { 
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
      TStruct struc = new TStruct("Organization");
      oprot.WriteStructBegin(struc);
      // Fields go out in ID order 1 to 4 through one reused TField, refilled before each
      // WriteFieldBegin.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // Name and Icon need a non-null value besides the flag, so a null is never handed to
      // WriteString.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      // ManufactId is written only when flagged, so an organization that never received one omits
      // field 4 entirely.
      if (__isset.manufactId) {
        field.Name = "manufactId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ManufactId);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct so the reading loop can terminate.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Flagged fields appear in alphabetical order of property name, not ID order; with nothing
      // flagged the result is "Organization()".
      StringBuilder __sb = new StringBuilder("Organization(");
      bool __first = true;
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.manufactId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ManufactId: ");
        __sb.Append(ManufactId);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
