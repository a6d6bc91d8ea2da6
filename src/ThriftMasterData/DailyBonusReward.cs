/*
 * Holds the reward granted on one day of a daily bonus campaign as five integers (Id, CampaignId,
 * Day, ProductType, ProductId) and moves them to and from a Thrift protocol. Setters flag each
 * field in __isset, Read assigns through them, and Write emits the flagged fields in id order.
 * ProductEnumType stores nothing of its own; on every read it reinterprets the stored ProductType
 * integer as the domain enum.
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
  /// Thrift struct for the reward of one day of a daily bonus campaign. ProductType is a
  /// Const.ProductType value.
  /// </summary>
  [Serializable]
  public class DailyBonusReward : TAbstractBase, TBase
  {
    private int _campaignId;
    private int _day;
    private int _id;
    private int _productId;
    private int _productType;

    /// <summary>
    /// Five flags, one per integer field. A fresh instance has none set, so Write on it emits only
    /// the stop marker.
    /// </summary>
    public Isset __isset;

    public DailyBonusReward() {
    }

    public int CampaignId {
      get {
        return _campaignId;
      }
      set {
        __isset.campaignId = true;
        this._campaignId = value;
      }
    }

    public int Day {
      get {
        return _day;
      }
      set {
        __isset.day = true;
        this._day = value;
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

    public int ProductId {
      get {
        return _productId;
      }
      set {
        __isset.productId = true;
        this._productId = value;
      }
    }

    public int ProductType {
      get {
        return _productType;
      }
      set {
        __isset.productType = true;
        this._productType = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool campaignId;
      public bool day;
      public bool id;
      public bool productId;
      public bool productType;
    }

    /// <summary>
    /// This is a plain cast, and any int converts without error. A ProductType with no matching
    /// enum member comes back as an unnamed enum value rather than failing, and an unset
    /// ProductType reads as 0 cast to the enum.
    /// </summary>
    public BridaFen.Robocon.Domain.Model.Const.ProductType ProductEnumType {
      get {
        return (BridaFen.Robocon.Domain.Model.Const.ProductType)ProductType;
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
        // Wire ids are 1 Id, 2 CampaignId, 3 Day, 4 ProductType and 5 ProductId. Unknown ids, and
        // known ids with a non-I32 type, are skipped without touching any property.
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
              CampaignId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Day = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              // Stored as the raw integer; the conversion to the enum happens only in
              // ProductEnumType.
              ProductType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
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
        // ReadFieldEnd also runs after skipped fields, so every field that is begun is matched by
        // an end call before the next one starts.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// All five fields are integers, so the isset flag alone decides what is included. For example,
    /// with Id 12 and Day 3 set and the rest untouched, the output holds fields 1 and 3 followed by
    /// the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DailyBonusReward");
      oprot.WriteStructBegin(struc);
      // Reused for each field; every branch overwrites Name, Type and ID before WriteFieldBegin.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.campaignId) {
        field.Name = "campaignId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CampaignId);
        oprot.WriteFieldEnd();
      }
      if (__isset.day) {
        field.Name = "day";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Day);
        oprot.WriteFieldEnd();
      }
      if (__isset.productType) {
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductType);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Fields appear alphabetically by property name, not by wire id, so Id comes third here
      // although it is field 1.
      StringBuilder __sb = new StringBuilder("DailyBonusReward(");
      bool __first = true;
      if (__isset.campaignId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CampaignId: ");
        __sb.Append(CampaignId);
      }
      if (__isset.day) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Day: ");
        __sb.Append(Day);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.productId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductId: ");
        __sb.Append(ProductId);
      }
      if (__isset.productType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductType: ");
        __sb.Append(ProductType);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
