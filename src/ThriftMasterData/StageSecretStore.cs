/*
 * Holds one row that links a stage id and a store id, together with its own id and a double rate,
 * and moves it to and from a Thrift protocol. Each property setter also raises its flag in
 * __isset. Write and ToString check those flags, so only values that were assigned or read survive
 * a round trip. Read fills the properties through those same setters, which is how decoded values
 * get flagged.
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
  /// Thrift struct linking a stage to the secret store its clear may open
  /// (MasterData.StageSecretStore, keyed by Id).
  /// </summary>
  [Serializable]
  public class StageSecretStore : TAbstractBase, TBase
  {
    private int _id;
    private double _rate;
    private int _stageId;
    private int _storeId;

    /// <summary>
    /// Per-field presence flags. A new instance starts with all of them false, so Write on a fresh
    /// object emits only the stop marker. Assigning a property, even to 0, sets its flag, and
    /// nothing here ever clears one.
    /// </summary>
    public Isset __isset;

    public StageSecretStore() {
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

    public double Rate {
      get {
        return _rate;
      }
      set {
        __isset.rate = true;
        this._rate = value;
      }
    }

    public int StageId {
      get {
        return _stageId;
      }
      set {
        __isset.stageId = true;
        this._stageId = value;
      }
    }

    public int StoreId {
      get {
        return _storeId;
      }
      set {
        __isset.storeId = true;
        this._storeId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool id;
      public bool rate;
      public bool stageId;
      public bool storeId;
    }

    /// <summary>
    /// Reads fields until the Stop marker. Field ids do not follow declaration order: 1 is Id, 2
    /// StageId, 3 StoreId and 4 Rate. A field with a mismatched wire type or an unknown id is
    /// skipped, and that property and its flag stay as they were. Reading into a reused instance
    /// therefore keeps earlier values for fields absent from the input.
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
              StageId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              StoreId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              Rate = iprot.ReadDouble();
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
    /// Writes only the set fields, in field-id order (Id, StageId, StoreId, Rate), then the stop
    /// marker. An unset field is left off the wire rather than written as its default.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StageSecretStore");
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
      if (__isset.stageId) {
        field.Name = "stageId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StageId);
        oprot.WriteFieldEnd();
      }
      if (__isset.storeId) {
        field.Name = "storeId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoreId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rate) {
        field.Name = "rate";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Rate);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists set properties in alphabetical order rather than field-id order, separated by commas.
    /// With nothing set the result is "StageSecretStore()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StageSecretStore(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.rate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rate: ");
        __sb.Append(Rate);
      }
      if (__isset.stageId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StageId: ");
        __sb.Append(StageId);
      }
      if (__isset.storeId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StoreId: ");
        __sb.Append(StoreId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
