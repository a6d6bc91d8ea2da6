/*
 * Describes one ASC bank offer, made up of SKU, display name, icon, bonus card amount, featured
 * mark and repeat count, and maps it to Thrift field IDs 1 to 6. Properties record their presence
 * in __isset when assigned. Read decodes the stream through those setters, matching each ID
 * against its expected wire type. Write emits only present fields in ascending ID order, and the
 * three strings also need a non-null value. The numeric and boolean fields take no null check, so
 * a present zero or false is written like any other value. ToString lists present fields in
 * alphabetical property order rather than by ID.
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
  /// Thrift struct for one item of the ASC bank.
  /// </summary>
  [Serializable]
  public class ASCStoreItem : TAbstractBase, TBase
  {
    private int _bonusCard;
    private bool _featured;
    private string _icon;
    private string _name;
    private int _repeat;
    private string _sku;

    /// <summary>
    /// Flags start false for every field, so a freshly constructed item prints and writes nothing
    /// until properties are assigned.
    /// </summary>
    public Isset __isset;

    public ASCStoreItem() {
    }

    public int BonusCard {
      get {
        return _bonusCard;
      }
      set {
        __isset.bonusCard = true;
        this._bonusCard = value;
      }
    }

    public bool Featured {
      get {
        return _featured;
      }
      set {
        __isset.featured = true;
        this._featured = value;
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

    public int Repeat {
      get {
        return _repeat;
      }
      set {
        __isset.repeat = true;
        this._repeat = value;
      }
    }

    public string Sku {
      get {
        return _sku;
      }
      set {
        __isset.sku = true;
        this._sku = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool bonusCard;
      public bool featured;
      public bool icon;
      public bool name;
      public bool repeat;
      public bool sku;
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
        // IDs differ from property order: 1 is Sku, 2 Name, 3 Icon, 4 BonusCard, 5 Featured and 6
        // Repeat. Write must keep the same mapping for data to read back into the same properties.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Sku = iprot.ReadString();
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
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              BonusCard = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Featured is the only boolean field. If it arrives with any other type it is skipped,
            // and Featured keeps its previous value and flag.
            if (field.Type == TType.Bool) {
              Featured = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Repeat = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // An unknown ID is skipped whole, so data carrying extra fields still loads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ASCStoreItem");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Sku is field 1 and is written first. Fields go out in ascending ID, which differs from the
      // alphabetical order ToString uses.
      if (Sku != null && __isset.sku) {
        field.Name = "sku";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Sku);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      // Written even when BonusCard is 0, because the flag alone decides. An explicitly assigned
      // zero is written, while an unassigned one is not.
      if (__isset.bonusCard) {
        field.Name = "bonusCard";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BonusCard);
        oprot.WriteFieldEnd();
      }
      if (__isset.featured) {
        field.Name = "featured";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Featured);
        oprot.WriteFieldEnd();
      }
      if (__isset.repeat) {
        field.Name = "repeat";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Repeat);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ASCStoreItem(");
      // __first keeps the ", " separator off the first printed field. With no field set the result
      // is "ASCStoreItem()".
      bool __first = true;
      if (__isset.bonusCard) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BonusCard: ");
        __sb.Append(BonusCard);
      }
      if (__isset.featured) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Featured: ");
        __sb.Append(Featured);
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
      if (__isset.repeat) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Repeat: ");
        __sb.Append(Repeat);
      }
      if (Sku != null && __isset.sku) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Sku: ");
        __sb.Append(Sku);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
