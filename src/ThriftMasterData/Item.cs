/*
 * Holds one master-data item row with an id, type and name strings, a double Value, two icon
 * strings and a HasStore flag, and moves it through a Thrift protocol. Each setter sets a matching
 * __isset flag, and Read fills fields through the setters. Write and ToString output only flagged
 * fields, and strings only when they are non-null. GachaOffer.Currency fetches instances of this
 * type from MasterData's Item table by id.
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
  /// Thrift struct for one item: currencies, energy refills, XP boosts...
  /// </summary>
  [Serializable]
  public class Item : TAbstractBase, TBase
  {
    private bool _hasStore;
    private int _id;
    private string _largeIconString;
    private string _name;
    private string _smallIconString;
    private string _type;
    private double _value;

    /// <summary>
    /// Flags start false. Because HasStore also defaults to false, only __isset.hasStore tells an
    /// explicit false apart from a missing field.
    /// </summary>
    public Isset __isset;

    public Item() {
    }

    public bool HasStore {
      get {
        return _hasStore;
      }
      set {
        __isset.hasStore = true;
        this._hasStore = value;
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

    public string LargeIconString {
      get {
        return _largeIconString;
      }
      set {
        __isset.largeIconString = true;
        this._largeIconString = value;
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

    public string SmallIconString {
      get {
        return _smallIconString;
      }
      set {
        __isset.smallIconString = true;
        this._smallIconString = value;
      }
    }

    public string Type {
      get {
        return _type;
      }
      set {
        __isset.type = true;
        this._type = value;
      }
    }

    public double Value {
      get {
        return _value;
      }
      set {
        __isset.value = true;
        this._value = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool hasStore;
      public bool id;
      public bool largeIconString;
      public bool name;
      public bool smallIconString;
      public bool type;
      public bool value;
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
        // Ids are 1 Id, 2 Type, 3 Name, 4 Value, 5 LargeIconString, 6 SmallIconString and 7
        // HasStore. Each is read only with its declared wire type; a mismatch or an unknown id is
        // skipped and leaves the property untouched.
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
            if (field.Type == TType.String) {
              // Type is a free string, taken as received with no check against known values.
              Type = iprot.ReadString();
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
            // Value must arrive as a Double; an I32 in field 4 is skipped rather than converted.
            if (field.Type == TType.Double) {
              Value = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              LargeIconString = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              SmallIconString = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // HasStore needs the Bool wire type; any other type is skipped and leaves HasStore as
            // it was.
            if (field.Type == TType.Bool) {
              HasStore = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Ends every field, skipped or not, before the loop reads the next header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Item");
      oprot.WriteStructBegin(struc);
      // The same TField is reused, so every block resets Name, Type and ID.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // Type, Name and both icon strings are written only when they are flagged and non-null; a
      // flagged null string is left out without notice.
      if (Type != null && __isset.type) {
        field.Name = "type";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Type);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // Value, Id and HasStore need only their flags, so 0, 0.0 and false are written when set.
      if (__isset.value) {
        field.Name = "value";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Value);
        oprot.WriteFieldEnd();
      }
      if (LargeIconString != null && __isset.largeIconString) {
        field.Name = "largeIconString";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LargeIconString);
        oprot.WriteFieldEnd();
      }
      if (SmallIconString != null && __isset.smallIconString) {
        field.Name = "smallIconString";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SmallIconString);
        oprot.WriteFieldEnd();
      }
      if (__isset.hasStore) {
        field.Name = "hasStore";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(HasStore);
        oprot.WriteFieldEnd();
      }
      // Fields go out in id order, followed by the stop marker that ends a reader's loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Item(");
      // Fields print alphabetically. HasStore prints through StringBuilder.Append(bool) as True or
      // False. Value prints through Append(double), which formats with the current culture, so the
      // decimal separator can vary and 1.5 may show as 1,5.
      bool __first = true;
      if (__isset.hasStore) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasStore: ");
        __sb.Append(HasStore);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (LargeIconString != null && __isset.largeIconString) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LargeIconString: ");
        __sb.Append(LargeIconString);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (SmallIconString != null && __isset.smallIconString) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SmallIconString: ");
        __sb.Append(SmallIconString);
      }
      if (Type != null && __isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (__isset.value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Value: ");
        __sb.Append(Value);
      }
      // With nothing flagged the result is "Item()".
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
