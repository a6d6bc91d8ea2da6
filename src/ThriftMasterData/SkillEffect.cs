/*
 * Holds one skill effect row and converts it to and from a Thrift protocol. Property setters raise
 * the matching __isset flag, and Read assigns through those setters so the flags mirror the fields
 * actually received. Write and ToString include only flagged fields and skip null strings.
 * Arguments is kept as one raw string; nothing here parses it.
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
  /// Thrift struct for one skill effect (MasterData.SkillEffect, keyed by Id). Type is a
  /// SkillEffectType value; Arguments reads "name: value, name: value".
  /// </summary>
  [Serializable]
  public class SkillEffect : TAbstractBase, TBase
  {
    /// <summary>
    /// Assigning these fields directly bypasses the flags, so such values would not be written or
    /// shown.
    /// </summary>
    private string _arguments;
    private string _fxPreset;
    private int _id;
    private int _type;

    /// <summary>
    /// All flags start false. A flag raised by a setter stays raised even if the value is later set
    /// to null or 0.
    /// </summary>
    public Isset __isset;

    public SkillEffect() {
    }

    public string Arguments {
      get {
        return _arguments;
      }
      set {
        __isset.arguments = true;
        this._arguments = value;
      }
    }

    public string FxPreset {
      get {
        return _fxPreset;
      }
      set {
        __isset.fxPreset = true;
        this._fxPreset = value;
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

    public int Type {
      get {
        return _type;
      }
      set {
        __isset.type = true;
        this._type = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool arguments;
      public bool fxPreset;
      public bool id;
      public bool type;
    }

    /// <summary>
    /// Field IDs are 1 Id, 2 Type, 3 Arguments and 4 FxPreset. A known ID arriving with another
    /// wire type, and any unknown ID, is skipped whole so the following fields still parse. Fields
    /// absent from the stream leave earlier values and flags as they were.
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
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Arguments = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              FxPreset = iprot.ReadString();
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

    /// <summary>
    /// Writes in ID order and always ends with a Stop marker. Id and Type go out whenever they are
    /// flagged, even at 0, while Arguments and FxPreset also need a non-null value.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SkillEffect");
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
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (Arguments != null && __isset.arguments) {
        field.Name = "arguments";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Arguments);
        oprot.WriteFieldEnd();
      }
      if (FxPreset != null && __isset.fxPreset) {
        field.Name = "fxPreset";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FxPreset);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Orders entries by property name, so Arguments comes before Id. For example, with only Id 4
    /// and Type 2 set, the result is SkillEffect(Id: 4, Type: 2).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SkillEffect(");
      bool __first = true;
      if (Arguments != null && __isset.arguments) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Arguments: ");
        __sb.Append(Arguments);
      }
      if (FxPreset != null && __isset.fxPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FxPreset: ");
        __sb.Append(FxPreset);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
