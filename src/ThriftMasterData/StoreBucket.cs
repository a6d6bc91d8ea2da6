/*
 * Holds a bucket's id, owning store id and slot number, and moves them to and from a Thrift
 * protocol. Every setter raises the matching __isset flag, and Write and ToString emit only
 * flagged fields. A value never assigned or read is therefore absent rather than zero.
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
  /// Thrift struct for one bucket (shelf) of a store (MasterData.StoreBucket, keyed by Id).
  /// </summary>
  [Serializable]
  public class StoreBucket : TAbstractBase, TBase
  {
    private int _id;
    private int _slot;
    private int _storeId;

    /// <summary>
    /// All flags start false, and nothing here clears a flag once it is set.
    /// </summary>
    public Isset __isset;

    public StoreBucket() {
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

    public int Slot {
      get {
        return _slot;
      }
      set {
        __isset.slot = true;
        this._slot = value;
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
      public bool slot;
      public bool storeId;
    }

    /// <summary>
    /// Field ids are 1 Id, 2 StoreId and 3 Slot, so StoreId comes before Slot on the wire even
    /// though it is declared after it. Mismatched types and unknown ids are skipped, leaving the
    /// property and its flag untouched.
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
              StoreId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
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
    /// Emits the flagged fields in field-id order and always ends with the stop marker, even when
    /// nothing is set.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StoreBucket");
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
      if (__isset.storeId) {
        field.Name = "storeId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoreId);
        oprot.WriteFieldEnd();
      }
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Property order here is Id, Slot, StoreId, which differs from the wire order.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreBucket(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.slot) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Slot: ");
        __sb.Append(Slot);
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
