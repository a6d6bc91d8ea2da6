/*
 * Holds one SurvivalStage record of four fields and converts it to and from a Thrift protocol
 * stream. Setters record presence in __isset, and Write sends only present fields, with Name also
 * required to be non-null. Read assigns fields through the setters by ID, and ToString prints the
 * present ones.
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
  /// Thrift struct for one survival stage (MasterData.SurvivalStage, keyed by Id).
  /// </summary>
  [Serializable]
  public class SurvivalStage : TAbstractBase, TBase
  {
    /// <summary>
    /// BattlefieldId and EnvironmentId are plain integers here, and nothing in this class checks
    /// that they refer to existing records.
    /// </summary>
    private int _battlefieldId;
    private int _environmentId;
    private int _id;
    private string _name;

    /// <summary>
    /// A field counts as present once its setter runs, even with a default value: setting
    /// BattlefieldId to 0 makes Write emit it.
    /// </summary>
    public Isset __isset;

    public SurvivalStage() {
    }

    public int BattlefieldId {
      get {
        return _battlefieldId;
      }
      set {
        __isset.battlefieldId = true;
        this._battlefieldId = value;
      }
    }

    public int EnvironmentId {
      get {
        return _environmentId;
      }
      set {
        __isset.environmentId = true;
        this._environmentId = value;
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
      public bool battlefieldId;
      public bool environmentId;
      public bool id;
      public bool name;
    }

    /// <summary>
    /// Loops over incoming fields until Stop, mapping 1 to Id, 2 to Name, 3 to BattlefieldId and 4
    /// to EnvironmentId. Any other ID, or a known ID with the wrong wire type, goes to
    /// TProtocolUtil.Skip so the stream stays aligned for the next field.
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
            if (field.Type == TType.I32) {
              BattlefieldId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              EnvironmentId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs for every field, skipped ones included, to keep the protocol's field
        // framing balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes in ascending ID order. The one TField is reused, so each block must set Name, Type
    /// and ID before WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SurvivalStage");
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
      // A Name that is set but null is omitted, so it reads back as absent rather than as an empty
      // string.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.battlefieldId) {
        field.Name = "battlefieldId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BattlefieldId);
        oprot.WriteFieldEnd();
      }
      if (__isset.environmentId) {
        field.Name = "environmentId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnvironmentId);
        oprot.WriteFieldEnd();
      }
      // This Stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints in alphabetical order (BattlefieldId, EnvironmentId, Id, Name), and the __first flag
    /// puts ", " only between entries.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SurvivalStage(");
      bool __first = true;
      if (__isset.battlefieldId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BattlefieldId: ");
        __sb.Append(BattlefieldId);
      }
      if (__isset.environmentId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnvironmentId: ");
        __sb.Append(EnvironmentId);
      }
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
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
