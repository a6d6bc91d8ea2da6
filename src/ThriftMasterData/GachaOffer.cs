/*
 * Holds one priced offer of a gacha: its own id, the gacha id it belongs to, a name, a price, an
 * old price and the id of the item paid with. Thrift Read, Write and ToString follow the flag
 * rules of the other structs here. Setters raise __isset flags, only flagged fields are written or
 * printed, and strings must also be non-null. Currency resolves CurrencyId to an Item through the
 * MasterData instance. Gacha.GachaOffers gets lists of this type by passing a gacha's Id to
 * MasterData.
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
  /// Thrift struct for one way to draw a gacha, with its price.
  /// </summary>
  [Serializable]
  public class GachaOffer : TAbstractBase, TBase
  {
    /// <summary>
    /// Key into the master data's Item table, read by Currency.
    /// </summary>
    private int _currencyId;
    private int _gachaId;
    private int _id;
    private string _name;
    private int _oldPrice;
    private int _price;

    /// <summary>
    /// Flags start false, and a flag stays set even if the value is later assigned 0 or null.
    /// </summary>
    public Isset __isset;

    public GachaOffer() {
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

    public int GachaId {
      get {
        return _gachaId;
      }
      set {
        __isset.gachaId = true;
        this._gachaId = value;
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

    public int OldPrice {
      get {
        return _oldPrice;
      }
      set {
        __isset.oldPrice = true;
        this._oldPrice = value;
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

    [Serializable]
    public struct Isset {
      public bool currencyId;
      public bool gachaId;
      public bool id;
      public bool name;
      public bool oldPrice;
      public bool price;
    }

    /// <summary>
    /// The Item the price is paid in (its id is CurrencyId), or null when master data has none.
    /// </summary>
    public Item Currency {
      get {
        // MasterData is fetched on each access, so the result follows whatever data the model
        // manager holds at that moment.
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        Item item;
        // Looks up CurrencyId even when its flag is false, in which case the key is 0.
        master.Item.TryGetValue(CurrencyId, out item);
        return item;
      }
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
        // Ids are 1 Id, 2 GachaId, 3 Name, 4 Price, 5 OldPrice and 6 CurrencyId. Only Name expects
        // String and the rest expect I32. A field arriving with another type is skipped and leaves
        // that property untouched.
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
              GachaId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Price = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              OldPrice = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              CurrencyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes each field, skipped ones included, before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GachaOffer");
      oprot.WriteStructBegin(struc);
      // One TField is refilled for every field, so each block must set all three of Name, Type and
      // ID.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.gachaId) {
        field.Name = "gachaId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaId);
        oprot.WriteFieldEnd();
      }
      // A null Name is omitted even when flagged, so WriteString never receives null.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.price) {
        field.Name = "price";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Price);
        oprot.WriteFieldEnd();
      }
      // OldPrice is written whenever it is flagged, independent of Price; nothing here compares
      // the two.
      if (__isset.oldPrice) {
        field.Name = "oldPrice";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OldPrice);
        oprot.WriteFieldEnd();
      }
      if (__isset.currencyId) {
        field.Name = "currencyId";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrencyId);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaOffer(");
      // The output lists fields alphabetically by property name. For example, with only Id 3 and
      // Price 100 set it reads "GachaOffer(Id: 3, Price: 100)".
      bool __first = true;
      if (__isset.currencyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurrencyId: ");
        __sb.Append(CurrencyId);
      }
      if (__isset.gachaId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GachaId: ");
        __sb.Append(GachaId);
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
      if (__isset.oldPrice) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("OldPrice: ");
        __sb.Append(OldPrice);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        __sb.Append(Price);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
