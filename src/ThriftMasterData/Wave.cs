/*
 * Holds one wave's master-data record and converts it to and from the Thrift wire format. Every
 * setter also raises the matching flag in __isset, and Write and ToString emit only flagged
 * fields, so a value counts as present only once it has been assigned. Read assigns through those
 * setters, so fields taken from the stream are flagged too. Enemies is never read or written by
 * the protocol methods; it is computed on first access by the GetEnemies extension and cached. On
 * the wire, fields are matched by numeric ID 1 to 12, not by name.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using BridaFen.Robocon.Domain.Model;

namespace ThriftMasterData
{
  [Serializable]
  public class Wave : TAbstractBase, TBase
  {
    /// <summary>
    /// Stays null until Enemies is first read, then keeps whatever array was found, including an
    /// empty one. If Id changes later, this array still reflects the earlier Id.
    /// </summary>
    private WaveEnemy[] _enemies;
    private int _Battlefield;
    private int _battleBgImageId;
    private int _begCutin;
    private int _endCutin;
    private bool _hasHQ;
    private long _id;
    private bool _isGoal;
    private string _music;
    private int _regionId;
    private int _stageId;
    private int _timeLimit;
    private int _worldId;

    /// <summary>
    /// Public and a struct, so all flags start false and callers can clear one directly to drop
    /// that field from Write and ToString without touching its value.
    /// </summary>
    public Isset __isset;

    public Wave() {
    }
    
    /// <summary>
    /// The lookup scans the whole WaveEnemy table, so the result is cached here rather than
    /// recomputed on each access.
    /// </summary>
    public WaveEnemy[] Enemies {
      get {
        if (_enemies == null)
          _enemies = this.GetEnemies();
        return _enemies;
      }
    }
    
    public int Battlefield {
      get {
        return _Battlefield;
      }
      set {
        // The flag is raised even for a default value, so setting Battlefield = 0 still makes
        // Write emit field 7 with value 0.
        __isset.Battlefield = true;
        this._Battlefield = value;
      }
    }

    public int BattleBgImageId {
      get {
        return _battleBgImageId;
      }
      set {
        __isset.battleBgImageId = true;
        this._battleBgImageId = value;
      }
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

    public int EndCutin {
      get {
        return _endCutin;
      }
      set {
        __isset.endCutin = true;
        this._endCutin = value;
      }
    }

    public bool HasHQ {
      get {
        return _hasHQ;
      }
      set {
        __isset.hasHQ = true;
        this._hasHQ = value;
      }
    }

    public long Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public bool IsGoal {
      get {
        return _isGoal;
      }
      set {
        __isset.isGoal = true;
        this._isGoal = value;
      }
    }

    public string Music {
      get {
        return _music;
      }
      set {
        // Assigning null still raises the flag, but Write and ToString also check for null, so a
        // null Music is never emitted.
        __isset.music = true;
        this._music = value;
      }
    }

    public int RegionId {
      get {
        return _regionId;
      }
      set {
        __isset.regionId = true;
        this._regionId = value;
      }
    }

    public int StageId {
      get {
        return _stageId;
      }
      set {
        __isset.stageId = true;
        this._stageId = value;
      }
    }

    public int TimeLimit {
      get {
        return _timeLimit;
      }
      set {
        __isset.timeLimit = true;
        this._timeLimit = value;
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
    /// One flag per serialized property. Enemies has no flag because it is not serialized.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool Battlefield;
      public bool battleBgImageId;
      public bool begCutin;
      public bool endCutin;
      public bool hasHQ;
      public bool id;
      public bool isGoal;
      public bool music;
      public bool regionId;
      public bool stageId;
      public bool timeLimit;
      public bool worldId;
    }

    /// <summary>
    /// Reads fields until a Stop marker. Flags and values already on the object are not reset, so
    /// any field absent from the stream keeps its previous state.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop is the terminator that Write emits last, so it is the only way this loop ends
        // normally.
        if (field.Type == TType.Stop) { 
          break;
        }
        // An unknown ID or a known ID with an unexpected type is skipped rather than rejected. For
        // example, field 8 arriving as a String is skipped, leaving TimeLimit at its old value and
        // its flag unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I64) {
              Id = iprot.ReadI64();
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
            if (field.Type == TType.I32) {
              RegionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              StageId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              IsGoal = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              HasHQ = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              this.Battlefield = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              TimeLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              Music = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              BegCutin = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              EndCutin = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              BattleBgImageId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skip consumes the whole value, including nested containers, so the next ReadFieldBegin
          // starts at a field boundary.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This runs for skipped fields too, keeping the begin/end calls paired for every field.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits flagged fields in ascending ID order. A single TField is reused, and each block
    /// overwrites Name, Type and ID before WriteFieldBegin, so no block depends on values left over
    /// from an earlier one.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Wave");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Id);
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
      if (__isset.regionId) {
        field.Name = "regionId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RegionId);
        oprot.WriteFieldEnd();
      }
      if (__isset.stageId) {
        field.Name = "stageId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StageId);
        oprot.WriteFieldEnd();
      }
      if (__isset.isGoal) {
        field.Name = "isGoal";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsGoal);
        oprot.WriteFieldEnd();
      }
      if (__isset.hasHQ) {
        field.Name = "hasHQ";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(HasHQ);
        oprot.WriteFieldEnd();
      }
      if (__isset.Battlefield) {
        field.Name = "Battlefield";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.Battlefield);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeLimit) {
        field.Name = "timeLimit";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeLimit);
        oprot.WriteFieldEnd();
      }
      // Both conditions are needed: a flagged but null string is left out instead of being passed
      // to WriteString.
      if (Music != null && __isset.music) {
        field.Name = "music";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Music);
        oprot.WriteFieldEnd();
      }
      if (__isset.begCutin) {
        field.Name = "begCutin";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BegCutin);
        oprot.WriteFieldEnd();
      }
      if (__isset.endCutin) {
        field.Name = "endCutin";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndCutin);
        oprot.WriteFieldEnd();
      }
      if (__isset.battleBgImageId) {
        field.Name = "battleBgImageId";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BattleBgImageId);
        oprot.WriteFieldEnd();
      }
      // Read relies on this marker to leave its loop, so it must follow the last field, even when
      // no field was flagged.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields in alphabetical order of property name, not by field ID. With only Id =
    /// 5 and WorldId = 2 set, the result is "Wave(Id: 5, WorldId: 2)", and with nothing set it is
    /// "Wave()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Wave(");
      bool __first = true;
      if (__isset.Battlefield) {
        // __first suppresses the separator before the first emitted field, whichever field that
        // turns out to be.
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Battlefield: ");
        __sb.Append(this.Battlefield);
      }
      if (__isset.battleBgImageId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BattleBgImageId: ");
        __sb.Append(BattleBgImageId);
      }
      if (__isset.begCutin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BegCutin: ");
        __sb.Append(BegCutin);
      }
      if (__isset.endCutin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EndCutin: ");
        __sb.Append(EndCutin);
      }
      if (__isset.hasHQ) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasHQ: ");
        __sb.Append(HasHQ);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isGoal) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsGoal: ");
        __sb.Append(IsGoal);
      }
      // As in Write, a null Music is left out even when its flag is set.
      if (Music != null && __isset.music) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music: ");
        __sb.Append(Music);
      }
      if (__isset.regionId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RegionId: ");
        __sb.Append(RegionId);
      }
      if (__isset.stageId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StageId: ");
        __sb.Append(StageId);
      }
      if (__isset.timeLimit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TimeLimit: ");
        __sb.Append(TimeLimit);
      }
      if (__isset.worldId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WorldId: ");
        __sb.Append(WorldId);
      }
      // The closing parenthesis is appended unconditionally, so the output stays balanced for an
      // empty record.
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
