/*
 * Holds one world record of master data and moves it to and from a Thrift protocol. Each property
 * setter stores its value and raises the matching flag in __isset. Read fills the properties from
 * the input by field id, so every field that arrives is flagged. Write and ToString include only
 * flagged fields, and skip Name and UnlockedBy while they are null, so a newly constructed World
 * writes an empty struct. Field ids are fixed: Id 1, Name 2, ModeId 3, Realm 4, UnlockLevel 5,
 * UnlockedBy 6.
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
  /// Thrift struct for one world (MasterData.World, keyed by Id). ModeId is a World.ModeType value;
  /// UnlockedBy lists the worlds that open it.
  /// </summary>
  [Serializable]
  public class World : TAbstractBase, TBase
  {
    private int _id;
    private int _modeId;
    private string _name;
    private int _realm;
    private int _unlockLevel;
    private List<int> _unlockedBy;

    /// <summary>
    /// Public, so a caller can clear a flag to leave a field out of Write without changing its
    /// value; in a new instance every flag is false.
    /// </summary>
    public Isset __isset;

    public World() {
    }

    public int Id {
      get {
        return _id;
      }
      set {
        // Any assignment raises the flag, even assigning 0, so Write sends the value from then on;
        // the backing field alone cannot tell an unset value from a zero.
        __isset.id = true;
        this._id = value;
      }
    }

    public int ModeId {
      get {
        return _modeId;
      }
      set {
        __isset.modeId = true;
        this._modeId = value;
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

    public int Realm {
      get {
        return _realm;
      }
      set {
        __isset.realm = true;
        this._realm = value;
      }
    }

    public int UnlockLevel {
      get {
        return _unlockLevel;
      }
      set {
        __isset.unlockLevel = true;
        this._unlockLevel = value;
      }
    }

    public List<int> UnlockedBy {
      get {
        return _unlockedBy;
      }
      set {
        // A null list still raises the flag, but Write and ToString skip a null list.
        __isset.unlockedBy = true;
        this._unlockedBy = value;
      }
    }

    /// <summary>
    /// One flag per property, each raised only by that property's setter.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool id;
      public bool modeId;
      public bool name;
      public bool realm;
      public bool unlockLevel;
      public bool unlockedBy;
    }

    /// <summary>
    /// Values of ModeId.
    /// </summary>
    public enum ModeType {
      /// <summary>
      /// ModeId is declared as an int, so values outside this enum are still read and written
      /// unchanged.
      /// </summary>
      Campaign = 0,
    }

    /// <summary>
    /// Loops until a Stop field arrives. A known id is read only with its expected wire type, and
    /// any other value is skipped so the stream stays aligned. Fields that do not arrive keep their
    /// current values and flags, and for a repeated id the last value wins.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              ModeId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Realm = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              UnlockLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so when field 6 occurs twice only the
                // elements of the last occurrence remain.
                UnlockedBy = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                // Reads exactly the number of elements the list header announces.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  UnlockedBy.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, including skipped and unknown ones, so each field is closed on
        // the protocol.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in id order, 1 to 6, then a stop marker; a value is written only if its flag
    /// is set.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("World");
      oprot.WriteStructBegin(struc);
      // A single TField is reused, and its name, type and id are overwritten before each field
      // header.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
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
      if (__isset.modeId) {
        field.Name = "modeId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ModeId);
        oprot.WriteFieldEnd();
      }
      if (__isset.realm) {
        field.Name = "realm";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Realm);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockLevel) {
        field.Name = "unlockLevel";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockLevel);
        oprot.WriteFieldEnd();
      }
      // For [3, 5] the list header is (I32, 2), followed by 3 and then 5.
      if (UnlockedBy != null && __isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, UnlockedBy.Count));
          foreach (int _iter3 in UnlockedBy)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields in declaration order rather than id order (ModeId comes before Name).
    /// For example, with only Id = 1 and ModeId = 0 set, the result is "World(Id: 1, ModeId: 0)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("World(");
      bool __first = true;
      if (__isset.id) {
        // The separator goes before every entry except the first, so a World with no flags set
        // gives "World()".
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.modeId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ModeId: ");
        __sb.Append(ModeId);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.realm) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Realm: ");
        __sb.Append(Realm);
      }
      if (__isset.unlockLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockLevel: ");
        __sb.Append(UnlockLevel);
      }
      if (UnlockedBy != null && __isset.unlockedBy) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockedBy: ");
        __sb.Append(UnlockedBy);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
