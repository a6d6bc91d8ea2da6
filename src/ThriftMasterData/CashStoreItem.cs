/*
 * Holds a name string, an icon string and two i32 values, a cost pattern id and a quantity, as
 * Thrift fields 1 to 4. Read assigns each decoded value through its property, which raises the
 * __isset flag that Write and ToString later test. Write sends fields in id order, while ToString
 * prints them alphabetically. Fields missing from the input keep 0 or null and are left out of
 * both outputs.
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
  /// Thrift struct for one item of the cash bank, bought with a cost pattern.
  /// </summary>
  [Serializable]
  public class CashStoreItem : TAbstractBase, TBase
  {
    /// <summary>
    /// Declared alphabetically. The wire ids are name 1, icon 2, costPatternId 3 and quantity 4.
    /// </summary>
    private int _costPatternId;
    private string _icon;
    private string _name;
    private int _quantity;

    /// <summary>
    /// Nothing in this class clears a flag. Calling Read on a reused instance therefore keeps the
    /// earlier values and flags for any field the new input lacks.
    /// </summary>
    public Isset __isset;

    public CashStoreItem() {
    }

    public int CostPatternId {
      get {
        return _costPatternId;
      }
      set {
        __isset.costPatternId = true;
        this._costPatternId = value;
      }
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

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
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
      public bool costPatternId;
      public bool icon;
      public bool name;
      public bool quantity;
    }

    /// <summary>
    /// Ends at the stop field. A repeated id overwrites the earlier value.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              CostPatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Quantity accepts any i32, including zero and negative values; no range is enforced
          // here.
          case 4:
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
      TStruct struc = new TStruct("CashStoreItem");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      // costPatternId and quantity depend only on their flags, so an explicitly set 0 is written.
      if (__isset.costPatternId) {
        field.Name = "costPatternId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostPatternId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: with Name = "Gems" and Quantity = 100 set, the result is CashStoreItem(Name: Gems,
    /// Quantity: 100).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CashStoreItem(");
      bool __first = true;
      if (__isset.costPatternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CostPatternId: ");
        __sb.Append(CostPatternId);
      }
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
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
