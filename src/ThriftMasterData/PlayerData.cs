/*
 * Holds one PlayerData record with an integer Id and string Name and Value, and moves it to and
 * from a Thrift protocol. Each property setter records in __isset that the field was given, Read
 * fills the record through those setters, and Write and ToString emit only the fields whose flag
 * is set. The flags are therefore the shared state that decides what travels on the wire and what
 * appears in the text form.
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
  /// Thrift struct for one named player setting (MasterData.PlayerData, keyed by Id).
  /// </summary>
  [Serializable]
  public class PlayerData : TAbstractBase, TBase
  {
    private int _id;
    private string _name;
    private string _value;

    /// <summary>
    /// Every flag starts false on a new instance. Assigning a backing field directly, without its
    /// property, leaves the flag false, and Write will then never send that value.
    /// </summary>
    public Isset __isset;

    public PlayerData() {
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

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    public string Value {
      get {
        return _value;
      }
      set {
        __isset.value = true;
        this._value = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool value;
    }

    /// <summary>
    /// Loops until the protocol reports a Stop field. IDs 1 to 3 are read only when their wire type
    /// matches; anything else is skipped, so unknown or mistyped fields don't stop the read. Flags
    /// are never cleared, so reading into a used instance keeps old values for any fields the
    /// stream omits.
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
              Value = iprot.ReadString();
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
      TStruct struc = new TStruct("PlayerData");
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
      // A Name set to null still has its flag true, but it is left out here because both checks
      // must pass.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Value != null && __isset.value) {
        field.Name = "value";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Value);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the field loop on the reading side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: with Id = 7 and Value = "on" set and Name never set, the result is PlayerData(Id:
    /// 7, Value: on). __first keeps the comma off the first entry.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PlayerData(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (Value != null && __isset.value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Value: ");
        __sb.Append(Value);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
