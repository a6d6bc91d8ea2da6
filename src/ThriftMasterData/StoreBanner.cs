/*
 * Holds a banner's id, size and display order and moves them to and from a Thrift protocol, under
 * the __isset flags its setters raise. It also supplies CompareDisplayOrder for ordering banners,
 * such as those Store.Banner returns.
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
  /// Thrift struct for one store or gacha banner (MasterData.StoreBanner, keyed by Id).
  /// </summary>
  [Serializable]
  public class StoreBanner : TAbstractBase, TBase
  {
    private int _displayOrder;
    private int _id;
    private int _size;

    /// <summary>
    /// Presence flags, all false on a new instance. Write and ToString include only the fields
    /// whose flag was raised by a setter or by Read.
    /// </summary>
    public Isset __isset;

    public StoreBanner() {
    }

    public int DisplayOrder {
      get {
        return _displayOrder;
      }
      set {
        __isset.displayOrder = true;
        this._displayOrder = value;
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

    public int Size {
      get {
        return _size;
      }
      set {
        __isset.size = true;
        this._size = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool displayOrder;
      public bool id;
      public bool size;
    }

    /// <summary>
    /// Comparison for sorting banners: null banners first, then ascending DisplayOrder.
    /// </summary>
    public static int CompareDisplayOrder(StoreBanner first, StoreBanner second)
    {
      // Matches the Comparison<StoreBanner> shape, so it can be passed to List.Sort. Two nulls
      // compare as equal, and a lone null sorts ahead of any banner.
      if (first == null && second == null)
      {
        return 0;
      }
      if (first == null)
      {
        return -1;
      }
      if (second == null)
      {
        return 1;
      }
      // Ties return 0, and List.Sort is not stable, so banners that share a DisplayOrder may come
      // out in any order. Example: DisplayOrder 3 against 1 returns a positive value, which places
      // the second banner first.
      return first.DisplayOrder.CompareTo(second.DisplayOrder);
    }

    /// <summary>
    /// Field ids are 1 Id, 2 Size and 3 DisplayOrder. Mismatched types and unknown ids are skipped,
    /// leaving the property and its flag as they were.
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
              Size = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              DisplayOrder = iprot.ReadI32();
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
    /// Writes only the flagged fields, in field-id order, then the stop marker, even when nothing
    /// is set.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StoreBanner");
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
      if (__isset.size) {
        field.Name = "size";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Size);
        oprot.WriteFieldEnd();
      }
      if (__isset.displayOrder) {
        field.Name = "displayOrder";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DisplayOrder);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Properties appear in alphabetical order (DisplayOrder, Id, Size), which differs from the
    /// wire order.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreBanner(");
      bool __first = true;
      if (__isset.displayOrder) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DisplayOrder: ");
        __sb.Append(DisplayOrder);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.size) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Size: ");
        __sb.Append(Size);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
