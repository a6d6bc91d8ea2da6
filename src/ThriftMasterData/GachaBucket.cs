/*
 * Holds one row linking a bucket id to a product id and an integer type, with Thrift read, write
 * and text form. Setters flag each field in __isset, and Read assigns through them. Write and
 * ToString skip unflagged fields. A Gacha passes its GeneralBucketId to
 * MasterData.GetGachaBucketByBucketID to get a list of rows of this type.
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
  /// Thrift struct for one product of a gacha bucket.
  /// </summary>
  [Serializable]
  public class GachaBucket : TAbstractBase, TBase
  {
    private int _gachaBucketId;
    private int _productId;
    private int _type;

    /// <summary>
    /// All flags are false after construction, so Write on a new instance emits only the stop
    /// marker. Setting a field to 0 still flags it.
    /// </summary>
    public Isset __isset;

    public GachaBucket() {
    }

    public int GachaBucketId {
      get {
        return _gachaBucketId;
      }
      set {
        __isset.gachaBucketId = true;
        this._gachaBucketId = value;
      }
    }

    public int ProductId {
      get {
        return _productId;
      }
      set {
        __isset.productId = true;
        this._productId = value;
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
      public bool gachaBucketId;
      public bool productId;
      public bool type;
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
        // The wire order is GachaBucketId as 1, Type as 2 and ProductId as 3, which differs from
        // the property order. These ids must stay as they are for existing data to decode.
        // Wrong-typed or unknown fields are skipped.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              GachaBucketId = iprot.ReadI32();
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
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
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
      TStruct struc = new TStruct("GachaBucket");
      oprot.WriteStructBegin(struc);
      // The shared TField is reassigned in full before each field is written.
      TField field = new TField();
      if (__isset.gachaBucketId) {
        field.Name = "gachaBucketId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaBucketId);
        oprot.WriteFieldEnd();
      }
      // Type is written before ProductId to follow the field ids, while ToString lists ProductId
      // first in alphabetical order.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaBucket(");
      // __first keeps a separator from preceding the first printed field; with no flags set the
      // output is "GachaBucket()".
      bool __first = true;
      if (__isset.gachaBucketId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GachaBucketId: ");
        __sb.Append(GachaBucketId);
      }
      if (__isset.productId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductId: ");
        __sb.Append(ProductId);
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
