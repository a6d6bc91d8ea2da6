/*
 * Holds one Region record, tying an Id to its WorldId along with three display strings, an
 * UnlockLevel, a DeckId, BegCutin and EndCutin integers and a flag, and converts it to and from a
 * Thrift protocol. Each property setter marks the matching __isset entry. Read fills the record
 * through those setters, so every field it accepts becomes marked, and Write and ToString use the
 * same flags to choose what to emit. The three strings also need a non-null value to be written or
 * printed. Field IDs 1 to 10 define the wire layout and must stay fixed for existing data to
 * decode.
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
  /// Thrift struct for one region (difficulty) of a world (MasterData.Region, keyed by Id).
  /// </summary>
  [Serializable]
  public class Region : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields hold the C# defaults (0, false, null) until assigned. Writing them directly
    /// skips the flag update and hides the value from Write.
    /// </summary>
    private int _begCutin;
    private int _deckId;
    private int _endCutin;
    private int _id;
    private bool _isCoreModuleIgnored;
    private string _name;
    private string _regionName;
    private string _title;
    private int _unlockLevel;
    private int _worldId;

    /// <summary>
    /// There are ten flags, one per property. For the int and bool fields the flag alone decides
    /// presence, so an UnlockLevel explicitly set to 0 is written while an untouched one is not.
    /// </summary>
    public Isset __isset;

    public Region() {
    }

    public int BegCutin {
      get {
        return _begCutin;
      }
      set {
        __isset.begCutin = true;
        this._begCutin = value;
      }
    }

    public int DeckId {
      get {
        return _deckId;
      }
      set {
        __isset.deckId = true;
        this._deckId = value;
      }
    }

    public int EndCutin {
      get {
        return _endCutin;
      }
      set {
        __isset.endCutin = true;
        this._endCutin = value;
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

    public bool IsCoreModuleIgnored {
      get {
        return _isCoreModuleIgnored;
      }
      set {
        __isset.isCoreModuleIgnored = true;
        this._isCoreModuleIgnored = value;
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

    public string RegionName {
      get {
        return _regionName;
      }
      set {
        __isset.regionName = true;
        this._regionName = value;
      }
    }

    public string Title {
      get {
        return _title;
      }
      set {
        __isset.title = true;
        this._title = value;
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

    public int WorldId {
      get {
        return _worldId;
      }
      set {
        __isset.worldId = true;
        this._worldId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool begCutin;
      public bool deckId;
      public bool endCutin;
      public bool id;
      public bool isCoreModuleIgnored;
      public bool name;
      public bool regionName;
      public bool title;
      public bool unlockLevel;
      public bool worldId;
    }

    /// <summary>
    /// Loops field by field until Stop, matching each field by ID and expected type: IDs 1, 2, 6,
    /// 7, 8 and 9 want I32, IDs 3 to 5 want String, and ID 10 wants Bool. A mismatch or an unknown
    /// ID is skipped, so data with extra fields still loads. Flags and values left from an earlier
    /// read are not cleared.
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
        // Field order on the wire doesn't matter, since each ID selects its property whenever it
        // appears. A repeated ID overwrites the earlier value.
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
              WorldId = iprot.ReadI32();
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
            if (field.Type == TType.String) {
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              RegionName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              UnlockLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              DeckId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              BegCutin = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              EndCutin = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Bool) {
              IsCoreModuleIgnored = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every handled or skipped field, so each ReadFieldBegin stays paired with a
        // ReadFieldEnd as the protocol expects.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes marked fields in ascending ID order, from id (1) to isCoreModuleIgnored (10), reusing
    /// one TField whose Name, Type and ID are reset before each field. Example: a Region with only
    /// Id = 4, WorldId = 1 and Title set writes fields 1, 2 and 4, then Stop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Region");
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
      if (__isset.worldId) {
        field.Name = "worldId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldId);
        oprot.WriteFieldEnd();
      }
      // Name is emitted only when it is both marked and non-null; the same holds for Title and
      // RegionName below.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (RegionName != null && __isset.regionName) {
        field.Name = "regionName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RegionName);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockLevel) {
        field.Name = "unlockLevel";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.deckId) {
        field.Name = "deckId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DeckId);
        oprot.WriteFieldEnd();
      }
      if (__isset.begCutin) {
        field.Name = "begCutin";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BegCutin);
        oprot.WriteFieldEnd();
      }
      if (__isset.endCutin) {
        field.Name = "endCutin";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndCutin);
        oprot.WriteFieldEnd();
      }
      if (__isset.isCoreModuleIgnored) {
        field.Name = "isCoreModuleIgnored";
        field.Type = TType.Bool;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsCoreModuleIgnored);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is required, because Read on the other side exits its loop only when it
      // sees it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Entries follow alphabetical property order rather than ID order, with ", " added before
    /// every entry but the first. Example: with Id = 4, WorldId = 1 and IsCoreModuleIgnored = false
    /// set, the result is Region(Id: 4, IsCoreModuleIgnored: False, WorldId: 1).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Region(");
      bool __first = true;
      if (__isset.begCutin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BegCutin: ");
        __sb.Append(BegCutin);
      }
      if (__isset.deckId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DeckId: ");
        __sb.Append(DeckId);
      }
      if (__isset.endCutin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndCutin: ");
        __sb.Append(EndCutin);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isCoreModuleIgnored) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsCoreModuleIgnored: ");
        __sb.Append(IsCoreModuleIgnored);
      }
      // A Name set to null stays out of the text even though its flag is true.
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (RegionName != null && __isset.regionName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RegionName: ");
        __sb.Append(RegionName);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      if (__isset.unlockLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockLevel: ");
        __sb.Append(UnlockLevel);
      }
      if (__isset.worldId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WorldId: ");
        __sb.Append(WorldId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
