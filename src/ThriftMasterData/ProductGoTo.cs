/*
 * Holds one ProductGoTo record, linking a product (ProductType, ProductId) to a destination
 * (DestType, DestId) with an optional DestComment and two flags, and moves it to and from a Thrift
 * protocol. Every setter marks the matching entry in __isset. Read assigns through the setters, so
 * fields found in the stream become marked, and Write and ToString walk the same flags to decide
 * which fields to emit. IsDestCommentApplicable is the one derived value and reads only
 * DestComment. Field IDs 1 to 8 are the wire contract; renumbering one would make existing data
 * decode into the wrong property or be skipped.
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
  /// Thrift struct for one place a product can be got (MasterData.ProductGoTo). DestType is a
  /// Const.ProductGoToDestType value and DestId the stage, gacha or store there; CanBeGottenTo marks
  /// a destination the player can be taken to.
  /// </summary>
  [Serializable]
  public class ProductGoTo : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields keep the C# defaults (false, null, 0) until a setter or Read assigns them,
    /// and those defaults alone never reach the wire.
    /// </summary>
    private bool _canBeGottenTo;
    private string _destComment;
    private int _destId;
    private int _destType;
    private int _id;
    private bool _isActive;
    private int _productId;
    private int _productType;

    /// <summary>
    /// The flags, not the values, say whether a field is present. An IsActive explicitly set to
    /// false, or a DestId set to 0, is still written, while an untouched one is not.
    /// </summary>
    public Isset __isset;

    public ProductGoTo() {
    }

    public bool CanBeGottenTo {
      get {
        return _canBeGottenTo;
      }
      set {
        __isset.canBeGottenTo = true;
        this._canBeGottenTo = value;
      }
    }

    public string DestComment {
      get {
        return _destComment;
      }
      set {
        __isset.destComment = true;
        this._destComment = value;
      }
    }

    public int DestId {
      get {
        return _destId;
      }
      set {
        __isset.destId = true;
        this._destId = value;
      }
    }

    public int DestType {
      get {
        return _destType;
      }
      set {
        __isset.destType = true;
        this._destType = value;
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

    public bool IsActive {
      get {
        return _isActive;
      }
      set {
        __isset.isActive = true;
        this._isActive = value;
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
      public bool canBeGottenTo;
      public bool destComment;
      public bool destId;
      public bool destType;
      public bool id;
      public bool isActive;
      public bool productId;
      public bool productType;
    }

    /// <summary>
    /// True when the row carries a comment to show.
    /// </summary>
    public bool IsDestCommentApplicable {
      get {
        // Null and the empty string both give false. A comment set to "" therefore counts as
        // absent here even though Write still sends it.
        return !string.IsNullOrEmpty(DestComment);
      }
    }

    /// <summary>
    /// Reads fields in whatever order the stream gives them until a Stop field. Each known ID is
    /// accepted only with its expected type: for example, field 7 arriving as I32 is skipped,
    /// leaving IsActive false and its flag unset. Unknown IDs are skipped too. Nothing is reset
    /// first, so reusing an instance keeps earlier values for absent fields.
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
        // IDs map as 1 Id, 2 ProductType, 3 ProductId, 4 DestType, 5 DestId, 6 DestComment, 7
        // IsActive and 8 CanBeGottenTo. A repeated ID overwrites the earlier value.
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
              ProductType = iprot.ReadI32();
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
          case 4:
            if (field.Type == TType.I32) {
              DestType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              DestId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              DestComment = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              IsActive = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              CanBeGottenTo = iprot.ReadBool();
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
    /// Emits the marked fields in ascending ID order. A single TField is reused, with its name,
    /// type and ID overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ProductGoTo");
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
      if (__isset.productType) {
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductType);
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
      if (__isset.destType) {
        field.Name = "destType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DestType);
        oprot.WriteFieldEnd();
      }
      if (__isset.destId) {
        field.Name = "destId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DestId);
        oprot.WriteFieldEnd();
      }
      // DestComment needs both its flag and a non-null value. Setting it to null marks it but
      // keeps it off the wire.
      if (DestComment != null && __isset.destComment) {
        field.Name = "destComment";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DestComment);
        oprot.WriteFieldEnd();
      }
      if (__isset.isActive) {
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActive);
        oprot.WriteFieldEnd();
      }
      if (__isset.canBeGottenTo) {
        field.Name = "canBeGottenTo";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(CanBeGottenTo);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the reader's field loop; without it, Read would go on consuming the
      // following bytes as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists the marked fields in alphabetical order of property name, not in ID order. Example:
    /// with only Id = 3, ProductId = 10 and IsActive = true set, the result is ProductGoTo(Id: 3,
    /// IsActive: True, ProductId: 10).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ProductGoTo(");
      bool __first = true;
      if (__isset.canBeGottenTo) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CanBeGottenTo: ");
        __sb.Append(CanBeGottenTo);
      }
      if (DestComment != null && __isset.destComment) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DestComment: ");
        __sb.Append(DestComment);
      }
      if (__isset.destId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DestId: ");
        __sb.Append(DestId);
      }
      if (__isset.destType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DestType: ");
        __sb.Append(DestType);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isActive) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsActive: ");
        __sb.Append(IsActive);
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
