/*
 * Holds one row of a cost pattern: for a pattern ID and a count, it gives the payment kind, the
 * currency ID, the cost and the quantity. It reads and writes over a Thrift protocol through
 * flagged properties. The payment enum travels as a plain I32. GetCurrency uses the payment kind
 * to choose which master data table the currency ID refers to, and returns the matching record.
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
  /// Thrift struct for one step of a cost pattern: the price of the Count-th purchase.
  /// </summary>
  [Serializable]
  public class CostPattern : TAbstractBase, TBase
  {
    private int _cost;
    private int _count;
    private int _currencyId;
    private int _patternId;
    /// <summary>
    /// Stored as the enum but sent on the wire as its integer value, as field 3.
    /// </summary>
    private BridaFen.Robocon.Domain.Model.Const.PaymentType _payment;
    private int _quantity;

    public Isset __isset;

    public CostPattern() {
    }

    public int Cost {
      get {
        return _cost;
      }
      set {
        __isset.cost = true;
        this._cost = value;
      }
    }

    public int Count {
      get {
        return _count;
      }
      set {
        __isset.count = true;
        this._count = value;
      }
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

    public int PatternId {
      get {
        return _patternId;
      }
      set {
        __isset.patternId = true;
        this._patternId = value;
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

    public int Quantity {
      get {
        return _quantity;
      }
      set {
        __isset.quantity = true;
        this._quantity = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool cost;
      public bool count;
      public bool currencyId;
      public bool patternId;
      public bool payment;
      public bool quantity;
    }

    /// <summary>
    /// The currency the price is paid in: the ASC entry CurrencyId for hard currency, else the
    /// Item CurrencyId. Null when that table has no such entry.
    /// </summary>
    public TBase GetCurrency() {
      // MasterData is fetched from the model manager on every call. Nothing is cached here.
      MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
      // Only HardCurrency looks in ASC. Every other value, including integers that name no enum
      // member, looks in Item.
      if (Payment == BridaFen.Robocon.Domain.Model.Const.PaymentType.HardCurrency) {
        // The key is checked first, so a missing ID gives null and not a KeyNotFoundException. For
        // example, HardCurrency with CurrencyId 3 and no ASC entry 3 gives null, even if Item has
        // an entry 3.
        if (master.ASC.ContainsKey(CurrencyId)) {
          return master.ASC[CurrencyId];
        }
      } else {
        if (master.Item.ContainsKey(CurrencyId)) {
          return master.Item[CurrencyId];
        }
      }
      // The return type is TBase, so callers must cast to the record type of the table that was
      // chosen.
      return null;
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
            if (field.Type == TType.I32) {
              PatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // A C# enum cast does not check the value, so an integer that is not defined in
              // PaymentType is stored as it is.
              Payment = (BridaFen.Robocon.Domain.Model.Const.PaymentType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              CurrencyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Cost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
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
      TStruct struc = new TStruct("CostPattern");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.patternId) {
        field.Name = "patternId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PatternId);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.payment) {
        field.Name = "payment";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        // The integer value is written back unchanged, so an undefined value read earlier is
        // written out again.
        oprot.WriteI32((int)Payment);
        oprot.WriteFieldEnd();
      }
      if (__isset.currencyId) {
        field.Name = "currencyId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrencyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.cost) {
        field.Name = "cost";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cost);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists set fields alphabetically. Payment prints as its enum member name, or as the bare
    /// number when the value is not defined. For example, with Cost=50 and Count=2 set, the result
    /// is "CostPattern(Cost: 50, Count: 2)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CostPattern(");
      bool __first = true;
      if (__isset.cost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cost: ");
        __sb.Append(Cost);
      }
      if (__isset.count) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Count: ");
        __sb.Append(Count);
      }
      if (__isset.currencyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurrencyId: ");
        __sb.Append(CurrencyId);
      }
      if (__isset.patternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PatternId: ");
        __sb.Append(PatternId);
      }
      if (__isset.payment) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Payment: ");
        __sb.Append(Payment);
      }
      if (__isset.quantity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Quantity: ");
        __sb.Append(Quantity);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
