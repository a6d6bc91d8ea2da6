/*
 * Carries one leaderboard reward row as six 32-bit integers and moves it to and from a Thrift
 * protocol. Each property setter also raises the matching flag in __isset. Those flags, not the
 * values, decide what Write sends and what ToString shows, so a field that was never assigned is
 * absent even though it reads as zero, while a field assigned zero is present. Read fills the
 * properties through those same setters, so the flags of a decoded object show exactly which
 * fields arrived.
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
  /// Thrift struct for the reward of one rank bucket of an arena league's leaderboard.
  /// </summary>
  [Serializable]
  public class LeaderboardRewards : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing values: each is read through its property and changed only through the setter, which
    /// also flags it.
    /// </summary>
    private int _bucketLower;
    private int _bucketUpper;
    private int _eventId;
    private int _id;
    private int _leagueId;
    private int _rewardId;

    /// <summary>
    /// Every flag starts false and is raised only by its property setter. Nothing in this class
    /// lowers a flag again, so it stays set once a value has been assigned or read.
    /// </summary>
    public Isset __isset;

    public LeaderboardRewards() {
    }

    public int BucketLower {
      get {
        return _bucketLower;
      }
      set {
        __isset.bucketLower = true;
        this._bucketLower = value;
      }
    }

    public int BucketUpper {
      get {
        return _bucketUpper;
      }
      set {
        __isset.bucketUpper = true;
        this._bucketUpper = value;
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

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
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

    public int RewardId {
      get {
        return _rewardId;
      }
      set {
        __isset.rewardId = true;
        this._rewardId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool bucketLower;
      public bool bucketUpper;
      public bool eventId;
      public bool id;
      public bool leagueId;
      public bool rewardId;
    }

    /// <summary>
    /// Loops over fields until the Stop marker and matches them by field ID: 1 id, 2 eventId, 3
    /// leagueId, 4 bucketUpper, 5 bucketLower, 6 rewardId. A known ID with a type other than I32,
    /// or any unknown ID, is skipped, and that property and its flag stay as they were. Nothing is
    /// reset first, so reading into an object that already holds values keeps any the stream does
    /// not carry.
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
              EventId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              LeagueId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              BucketUpper = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              BucketLower = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              RewardId = iprot.ReadI32();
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
    /// Writes only flagged fields, in field-ID order, reusing one TField for each, then the Stop
    /// marker that Read looks for. For example, an object whose only assignment was RewardId = 7
    /// writes field 6 with value 7 and then Stop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("LeaderboardRewards");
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
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      if (__isset.leagueId) {
        field.Name = "leagueId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LeagueId);
        oprot.WriteFieldEnd();
      }
      if (__isset.bucketUpper) {
        field.Name = "bucketUpper";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BucketUpper);
        oprot.WriteFieldEnd();
      }
      if (__isset.bucketLower) {
        field.Name = "bucketLower";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BucketLower);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields in property-name order, not field-ID order, separated by commas; the
    /// __first flag keeps a comma off the first entry. An object with only BucketLower = 1 and
    /// RewardId = 7 set gives LeaderboardRewards(BucketLower: 1, RewardId: 7), and one with nothing
    /// set gives LeaderboardRewards().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LeaderboardRewards(");
      bool __first = true;
      if (__isset.bucketLower) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BucketLower: ");
        __sb.Append(BucketLower);
      }
      if (__isset.bucketUpper) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BucketUpper: ");
        __sb.Append(BucketUpper);
      }
      if (__isset.eventId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EventId: ");
        __sb.Append(EventId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.leagueId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LeagueId: ");
        __sb.Append(LeagueId);
      }
      if (__isset.rewardId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RewardId: ");
        __sb.Append(RewardId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
