/*
 * Holds one league row made of seven i32 fields and three string fields. Read maps Thrift field
 * ids 1 to 10 onto the properties, Write emits flagged fields in that same id order, and ToString
 * lists them alphabetically by property name. A string is written or printed only when its flag is
 * set and its value is non-null; an int needs only its flag.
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
  /// Thrift struct for one league of an arena event.
  /// </summary>
  [Serializable]
  public class ArenaLeague : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields are declared alphabetically. Wire order comes from the ids in Read and Write:
    /// 1 eventId, 2 leagueId, 3 name, 4 icon, 5 minPlayerLevel, 6 maxPlayerLevel, 7 battlefield, 8
    /// music, 9 skillGauge, 10 maxWinStreak.
    /// </summary>
    private int _battlefield;
    private int _eventId;
    private string _icon;
    private int _leagueId;
    private int _maxPlayerLevel;
    private int _maxWinStreak;
    private int _minPlayerLevel;
    private string _music;
    private string _name;
    private int _skillGauge;

    /// <summary>
    /// Each flag is raised only by its setter. A new ArenaLeague has all flags false, so it writes
    /// as an empty struct.
    /// </summary>
    public Isset __isset;

    public ArenaLeague() {
    }

    public int Battlefield {
      get {
        return _battlefield;
      }
      set {
        __isset.battlefield = true;
        this._battlefield = value;
      }
    }

    public int EventId {
      get {
        return _eventId;
      }
      set {
        __isset.eventId = true;
        this._eventId = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag, but Write and ToString skip a null Icon, so the field
    /// stays off the wire.
    /// </summary>
    public string Icon {
      get {
        return _icon;
      }
      set {
        __isset.icon = true;
        this._icon = value;
      }
    }

    public int LeagueId {
      get {
        return _leagueId;
      }
      set {
        __isset.leagueId = true;
        this._leagueId = value;
      }
    }

    public int MaxPlayerLevel {
      get {
        return _maxPlayerLevel;
      }
      set {
        __isset.maxPlayerLevel = true;
        this._maxPlayerLevel = value;
      }
    }

    public int MaxWinStreak {
      get {
        return _maxWinStreak;
      }
      set {
        __isset.maxWinStreak = true;
        this._maxWinStreak = value;
      }
    }

    /// <summary>
    /// Nothing here compares MinPlayerLevel with MaxPlayerLevel; any pair of integers is stored and
    /// written as given.
    /// </summary>
    public int MinPlayerLevel {
      get {
        return _minPlayerLevel;
      }
      set {
        __isset.minPlayerLevel = true;
        this._minPlayerLevel = value;
      }
    }

    public string Music {
      get {
        return _music;
      }
      set {
        __isset.music = true;
        this._music = value;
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

    public int SkillGauge {
      get {
        return _skillGauge;
      }
      set {
        __isset.skillGauge = true;
        this._skillGauge = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool battlefield;
      public bool eventId;
      public bool icon;
      public bool leagueId;
      public bool maxPlayerLevel;
      public bool maxWinStreak;
      public bool minPlayerLevel;
      public bool music;
      public bool name;
      public bool skillGauge;
    }

    /// <summary>
    /// Reads until the stop field. Each case checks the wire type before reading, because reading
    /// an i32 where a string was sent would misread the rest of the stream. A field with the wrong
    /// type is skipped, and its property keeps its previous value and flag.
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
          // Field 1 maps to EventId, not to the first declared field; the mapping is fixed by id,
          // not by declaration order.
          case 1:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              LeagueId = iprot.ReadI32();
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
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              MinPlayerLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              MaxPlayerLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              Battlefield = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              Music = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              SkillGauge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              MaxWinStreak = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped whole, so input that carries extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every field is closed, including skipped ones, before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Walks ids 1 to 10 in order and skips any field whose flag is off.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ArenaLeague");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      if (__isset.leagueId) {
        field.Name = "leagueId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LeagueId);
        oprot.WriteFieldEnd();
      }
      // The null check stops a flagged but null string from reaching WriteString.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      if (__isset.minPlayerLevel) {
        field.Name = "minPlayerLevel";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinPlayerLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxPlayerLevel) {
        field.Name = "maxPlayerLevel";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxPlayerLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.battlefield) {
        field.Name = "battlefield";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Battlefield);
        oprot.WriteFieldEnd();
      }
      if (Music != null && __isset.music) {
        field.Name = "music";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Music);
        oprot.WriteFieldEnd();
      }
      if (__isset.skillGauge) {
        field.Name = "skillGauge";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SkillGauge);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxWinStreak) {
        field.Name = "maxWinStreak";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxWinStreak);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the field loop in Read.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Output is in alphabetical property order, unlike Write. Example: with EventId = 5, Name =
    /// "Gold" and MinPlayerLevel = 10 set, the result is ArenaLeague(EventId: 5, MinPlayerLevel:
    /// 10, Name: Gold).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ArenaLeague(");
      bool __first = true;
      if (__isset.battlefield) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Battlefield: ");
        __sb.Append(Battlefield);
      }
      if (__isset.eventId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EventId: ");
        __sb.Append(EventId);
      }
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (__isset.leagueId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LeagueId: ");
        __sb.Append(LeagueId);
      }
      if (__isset.maxPlayerLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxPlayerLevel: ");
        __sb.Append(MaxPlayerLevel);
      }
      if (__isset.maxWinStreak) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MaxWinStreak: ");
        __sb.Append(MaxWinStreak);
      }
      if (__isset.minPlayerLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinPlayerLevel: ");
        __sb.Append(MinPlayerLevel);
      }
      if (Music != null && __isset.music) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music: ");
        __sb.Append(Music);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.skillGauge) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillGauge: ");
        __sb.Append(SkillGauge);
      }
      // If no field was printed, the result is ArenaLeague().
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
