/*
 * Holds one daily mode record of twelve fields (five strings, six integers and one bool) and moves
 * it to and from a Thrift protocol. Every setter raises its flag in __isset, and Read assigns
 * through the setters. Write and ToString emit only flagged fields, and they drop any string that
 * is null even when it is flagged. Progress is not part of the serialized data: on each get it
 * asks the Gamer model for the state tied to Id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using BridaFen.Robocon.Domain.Model;

namespace ThriftMasterData
{
  /// <summary>
  /// Thrift struct for one daily mode: a world played under its own limits and cooldown.
  /// </summary>
  [Serializable]
  public class DailyMode : TAbstractBase, TBase
  {
    /// <summary>
    /// Until a setter or Read assigns them, backing values default to null for strings, 0 for
    /// integers and false for IsActive. The flags, not these defaults, decide what is written.
    /// </summary>
    private string _affinity;
    private int _clearLimit;
    private int _coolDownTime;
    private int _costPatternId;
    private int _deckLimitId;
    private string _description;
    private int _id;
    private string _imagePath;
    private string _infoUrl;
    private bool _isActive;
    private string _name;
    private int _worldId;

    /// <summary>
    /// Twelve flags matching the twelve fields. They start false and only the setters raise them,
    /// so Write on a new instance produces an empty struct.
    /// </summary>
    public Isset __isset;

    public DailyMode() {
    }

    public string Affinity {
      get {
        return _affinity;
      }
      set {
        __isset.affinity = true;
        this._affinity = value;
      }
    }

    public int ClearLimit {
      get {
        return _clearLimit;
      }
      set {
        __isset.clearLimit = true;
        this._clearLimit = value;
      }
    }

    public int CoolDownTime {
      get {
        return _coolDownTime;
      }
      set {
        __isset.coolDownTime = true;
        this._coolDownTime = value;
      }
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

    public int DeckLimitId {
      get {
        return _deckLimitId;
      }
      set {
        __isset.deckLimitId = true;
        this._deckLimitId = value;
      }
    }

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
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

    public string ImagePath {
      get {
        return _imagePath;
      }
      set {
        __isset.imagePath = true;
        this._imagePath = value;
      }
    }

    public string InfoUrl {
      get {
        return _infoUrl;
      }
      set {
        __isset.infoUrl = true;
        this._infoUrl = value;
      }
    }

    /// <summary>
    /// IsActive defaults to false and is written only once assigned. A record read without field 5
    /// leaves both the value and its flag false.
    /// </summary>
    public bool IsActive {
      get {
        return _isActive;
      }
      set {
        __isset.isActive = true;
        this._isActive = value;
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

    public int WorldId {
      get {
        return _worldId;
      }
      set {
        __isset.worldId = true;
        this._worldId = value;
      }
    }

    /// <summary>
    /// Isset is a struct held by value, so __isset can be copied or replaced as a whole. For
    /// example, assigning default(Isset) clears every flag without touching the stored values.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool affinity;
      public bool clearLimit;
      public bool coolDownTime;
      public bool costPatternId;
      public bool deckLimitId;
      public bool description;
      public bool id;
      public bool imagePath;
      public bool infoUrl;
      public bool isActive;
      public bool name;
      public bool worldId;
    }

    /// <summary>
    /// The player's progress in this mode, from Gamer.GetDailyModeState (a new empty one when the
    /// player has none).
    /// </summary>
    public GamerProgressDailyMode Progress {
      // Id is passed as it stands, so on a record whose Id was never set this asks for mode 0. The
      // call is repeated on every get, and nothing is kept on this object.
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<Gamer>().GetDailyModeState(Id);
      }
    }

    /// <summary>
    /// Read assigns over whatever the object already holds and never clears flags. When an instance
    /// is reused, fields absent from the data keep their earlier values.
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
        // Wire ids are 1 Id, 2 Name, 3 Description, 4 WorldId, 5 IsActive, 6 Affinity, 7
        // ClearLimit, 8 CoolDownTime, 9 CostPatternId, 10 DeckLimitId, 11 InfoUrl and 12
        // ImagePath; any other id is skipped.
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
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              WorldId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Field 5 is the only Bool. A field 5 sent with another wire type is skipped, and
            // IsActive keeps its prior value.
            if (field.Type == TType.Bool) {
              IsActive = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              Affinity = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              ClearLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              CoolDownTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              CostPatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              DeckLimitId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.String) {
              InfoUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.String) {
              ImagePath = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping unknown ids lets data that carries extra fields still load, keeping only the
          // twelve known ones.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DailyMode");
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
      // A string field needs both a non-null value and a raised flag, because Name = null still
      // raises the flag; such a name is left out rather than written. Integer and bool fields
      // check only the flag.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // Description is field 3 on the wire and comes after Name, even though the properties are
      // declared alphabetically.
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (__isset.worldId) {
        field.Name = "worldId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldId);
        oprot.WriteFieldEnd();
      }
      // A flagged false is written as field 5 with value false, so a reader sees it as set, unlike
      // a record where field 5 is missing.
      if (__isset.isActive) {
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActive);
        oprot.WriteFieldEnd();
      }
      if (Affinity != null && __isset.affinity) {
        field.Name = "affinity";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Affinity);
        oprot.WriteFieldEnd();
      }
      // Written whenever flagged, so a ClearLimit explicitly set to 0 is sent as 0 rather than
      // omitted.
      if (__isset.clearLimit) {
        field.Name = "clearLimit";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ClearLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.coolDownTime) {
        field.Name = "coolDownTime";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CoolDownTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.costPatternId) {
        field.Name = "costPatternId";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostPatternId);
        oprot.WriteFieldEnd();
      }
      // DeckLimitId and CostPatternId are carried here only as numbers; nothing in this class
      // resolves them.
      if (__isset.deckLimitId) {
        field.Name = "deckLimitId";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DeckLimitId);
        oprot.WriteFieldEnd();
      }
      // InfoUrl and ImagePath follow the same rule as the other strings. An empty string is
      // non-null and so is written.
      if (InfoUrl != null && __isset.infoUrl) {
        field.Name = "infoUrl";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(InfoUrl);
        oprot.WriteFieldEnd();
      }
      if (ImagePath != null && __isset.imagePath) {
        field.Name = "imagePath";
        field.Type = TType.String;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ImagePath);
        oprot.WriteFieldEnd();
      }
      // The stop marker is written even when no field was, so an empty DailyMode still forms a
      // complete struct, and Read ends on it at once.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Fields appear alphabetically by property name (Affinity first, WorldId last), not by wire
      // id; __first puts separators only between emitted entries.
      StringBuilder __sb = new StringBuilder("DailyMode(");
      bool __first = true;
      // For example, with only Id 4 set and Name set to null but flagged, the output is
      // DailyMode(Id: 4), because the null Name is dropped.
      if (Affinity != null && __isset.affinity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Affinity: ");
        __sb.Append(Affinity);
      }
      if (__isset.clearLimit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ClearLimit: ");
        __sb.Append(ClearLimit);
      }
      if (__isset.coolDownTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CoolDownTime: ");
        __sb.Append(CoolDownTime);
      }
      if (__isset.costPatternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CostPatternId: ");
        __sb.Append(CostPatternId);
      }
      if (__isset.deckLimitId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DeckLimitId: ");
        __sb.Append(DeckLimitId);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (ImagePath != null && __isset.imagePath) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ImagePath: ");
        __sb.Append(ImagePath);
      }
      if (InfoUrl != null && __isset.infoUrl) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InfoUrl: ");
        __sb.Append(InfoUrl);
      }
      // StringBuilder appends a bool as True or False.
      if (__isset.isActive) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsActive: ");
        __sb.Append(IsActive);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      // When set, WorldId is the last entry, and the closing parenthesis follows it directly.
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
