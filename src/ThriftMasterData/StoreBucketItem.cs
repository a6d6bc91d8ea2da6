/*
 * Holds one offer in a store bucket and moves it to and from a Thrift protocol. An offer is the
 * bucket id, a product type and product id with a quantity, and a payment type, currency id and
 * price. Type and Payment are enums sent as plain 32-bit integers and cast on Read and Write. Each
 * setter raises an __isset flag, and Write and ToString include only flagged fields.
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
  /// Thrift struct for one item a store bucket can offer (MasterData.StoreBucketItem).
  /// </summary>
  [Serializable]
  public class StoreBucketItem : TAbstractBase, TBase
  {
    private int _currencyId;
    private int _id;
    /// <summary>
    /// Stored as the enum but encoded as an I32 on the wire, as field 6.
    /// </summary>
    private BridaFen.Robocon.Domain.Model.Const.PaymentType _payment;
    private int _price;
    private int _productId;
    private int _quantity;
    private int _storeBucketId;
    private BridaFen.Robocon.Domain.Model.Const.ProductType _type;

    /// <summary>
    /// Presence flags, all false on a new instance. Only setters and Read raise them, and nothing
    /// here lowers them.
    /// </summary>
    public Isset __isset;

    public StoreBucketItem() {
    }

    public int CurrencyId {
      get {
        return _currencyId;
      }
      set {
        __isset.currencyId = true;
        this._currencyId = value;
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

    public BridaFen.Robocon.Domain.Model.Const.PaymentType Payment {
      get {
        return _payment;
      }
      set {
        __isset.payment = true;
        this._payment = value;
      }
    }

    public int Price {
      get {
        return _price;
      }
      set {
        __isset.price = true;
        this._price = value;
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

    public int Quantity {
      get {
        return _quantity;
      }
      set {
        __isset.quantity = true;
        this._quantity = value;
      }
    }

    public int StoreBucketId {
      get {
        return _storeBucketId;
      }
      set {
        __isset.storeBucketId = true;
        this._storeBucketId = value;
      }
    }

    public BridaFen.Robocon.Domain.Model.Const.ProductType Type {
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
      public bool currencyId;
      public bool id;
      public bool payment;
      public bool price;
      public bool productId;
      public bool quantity;
      public bool storeBucketId;
      public bool type;
    }

    /// <summary>
    /// Field ids are 1 Id, 2 StoreBucketId, 3 Type, 4 ProductId, 5 Quantity, 6 Payment, 7
    /// CurrencyId and 8 Price. Mismatched types and unknown ids are skipped, leaving the property
    /// and its flag unchanged.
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
              StoreBucketId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // The cast accepts any int, including one with no named ProductType member. No range
              // check happens here, so such a value passes through to Write and ToString as it is.
              Type = (BridaFen.Robocon.Domain.Model.Const.ProductType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              // Same cast rule as Type: a PaymentType value with no named member is kept as its
              // number.
              Payment = (BridaFen.Robocon.Domain.Model.Const.PaymentType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              CurrencyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              Price = iprot.ReadI32();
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
    /// Writes the flagged fields in field-id order. Each enum goes back to its underlying int, so a
    /// value read from the wire round-trips exactly.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StoreBucketItem");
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
      if (__isset.storeBucketId) {
        field.Name = "storeBucketId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoreBucketId);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      if (__isset.payment) {
        field.Name = "payment";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Payment);
        oprot.WriteFieldEnd();
      }
      if (__isset.currencyId) {
        field.Name = "currencyId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrencyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.price) {
        field.Name = "price";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Price);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Properties appear in alphabetical order. Appending an enum prints its member name, or the
    /// bare number when the value has no named member.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreBucketItem(");
      bool __first = true;
      if (__isset.currencyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurrencyId: ");
        __sb.Append(CurrencyId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.payment) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Payment: ");
        __sb.Append(Payment);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        __sb.Append(Price);
      }
      if (__isset.productId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductId: ");
        __sb.Append(ProductId);
      }
      if (__isset.quantity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Quantity: ");
        __sb.Append(Quantity);
      }
      if (__isset.storeBucketId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StoreBucketId: ");
        __sb.Append(StoreBucketId);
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
