/*
 * Carries three i32 values, EventId, LeagueId and WinStreak, as Thrift fields 1 to 3. Read decodes
 * them through the property setters, which raise the matching __isset flags. Write and ToString
 * include only flagged fields, so a struct read from a stream holding just field 2 writes back
 * just field 2.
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
  /// Thrift struct for the reward of one win streak in one arena league.
  /// </summary>
  [Serializable]
  public class ArenaBattleRewards : TAbstractBase, TBase
  {
    private int _eventId;
    private int _leagueId;
    private int _winStreak;

    /// <summary>
    /// This is public, so a caller can clear a flag to drop a field from Write and ToString without
    /// changing its value.
    /// </summary>
    public Isset __isset;

    public ArenaBattleRewards() {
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

    public int LeagueId {
      get {
        return _leagueId;
      }
      set {
        __isset.leagueId = true;
        this._leagueId = value;
      }
    }

    public int WinStreak {
      get {
        return _winStreak;
      }
      set {
        __isset.winStreak = true;
        this._winStreak = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool eventId;
      public bool leagueId;
      public bool winStreak;
    }

    /// <summary>
    /// Loops field by field until the stop marker. A known id whose wire type is not I32 is skipped
    /// like an unknown one, which leaves that property unset. If the same id appears twice, the
    /// later value wins.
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
            if (field.Type == TType.I32) {
              WinStreak = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids outside 1 to 3 are consumed with TProtocolUtil.Skip so the stream stays aligned
          // for the next field.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ArenaBattleRewards");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID again before
      // WriteFieldBegin, so none of those assignments can be dropped.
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
      if (__isset.winStreak) {
        field.Name = "winStreak";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WinStreak);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: with EventId = 4 and WinStreak = 3 set and LeagueId never set, the result is
    /// ArenaBattleRewards(EventId: 4, WinStreak: 3).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ArenaBattleRewards(");
      bool __first = true;
      if (__isset.eventId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EventId: ");
        __sb.Append(EventId);
      }
      if (__isset.leagueId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LeagueId: ");
        __sb.Append(LeagueId);
      }
      if (__isset.winStreak) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WinStreak: ");
        __sb.Append(WinStreak);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
