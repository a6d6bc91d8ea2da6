/*
 * Stores an id, a name string and an environment value as Thrift fields 1, 2 and 3. Read fills
 * them through the setters, which raise the __isset flags that Write and ToString check. The name
 * is emitted only if it is also non-null.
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
  /// Thrift struct for one battlefield: its scene name and the environment it stands in.
  /// </summary>
  [Serializable]
  public class Battlefield : TAbstractBase, TBase
  {
    private string _battlefieldName;
    private int _environment;
    private int _id;

    /// <summary>
    /// A flag stays false for a field missing from the input. A battlefield read without field 3
    /// therefore writes back without it, rather than with Environment 0.
    /// </summary>
    public Isset __isset;

    public Battlefield() {
    }

    public string BattlefieldName {
      get {
        return _battlefieldName;
      }
      set {
        __isset.battlefieldName = true;
        this._battlefieldName = value;
      }
    }

    public int Environment {
      get {
        return _environment;
      }
      set {
        __isset.environment = true;
        this._environment = value;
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

    [Serializable]
    public struct Isset {
      public bool battlefieldName;
      public bool environment;
      public bool id;
    }

    /// <summary>
    /// Dispatches on field id and checks each wire type. A wrong type or an unknown id is skipped
    /// with TProtocolUtil.Skip, which keeps later fields readable.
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
          // Field 2 is the name, and it is read only when its wire type is String.
          case 2:
            if (field.Type == TType.String) {
              BattlefieldName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Environment = iprot.ReadI32();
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
    /// Output follows the ids: Id, BattlefieldName, Environment.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Battlefield");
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
      if (BattlefieldName != null && __isset.battlefieldName) {
        field.Name = "battlefieldName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BattlefieldName);
        oprot.WriteFieldEnd();
      }
      if (__isset.environment) {
        field.Name = "environment";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Environment);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Order here is alphabetical, so the name would come before Id. Example: with Id = 7 and
    /// Environment = 2 set and no name, the result is Battlefield(Environment: 2, Id: 7).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Battlefield(");
      bool __first = true;
      if (BattlefieldName != null && __isset.battlefieldName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BattlefieldName: ");
        __sb.Append(BattlefieldName);
      }
      if (__isset.environment) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Environment: ");
        __sb.Append(Environment);
      }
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
