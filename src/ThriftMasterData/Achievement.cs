/*
 * Describes one mission entry with twelve fields, mostly integers plus the daily flag and two
 * screen strings, and reads or writes it as a Thrift struct with field IDs 1 to 12. Every setter
 * raises the matching __isset flag, and Read decodes fields through those setters until the Stop
 * marker. Write emits present fields in ID order and skips the two strings when they are null. The
 * Rewards property is the one link outside the struct: on each access it asks the model manager
 * for the MasterData instance and resolves RewardId to its Reward list. ToString prints present
 * fields alphabetically by property name.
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
  /// Thrift struct for one mission: what it counts, when it unlocks and what it gives.
  /// </summary>
  [Serializable]
  public class Achievement : TAbstractBase, TBase
  {
    private int _amount;
    private bool _daily;
    private int _id;
    private int _parameter;
    private int _playerXp;
    private int _priority;
    private int _rewardId;
    private string _screen;
    private string _screenParam;
    private int _type;
    private int _unlockLevel;
    private int _unlockedBy;

    /// <summary>
    /// One flag per field. A field that was never assigned keeps its default and a false flag, so
    /// Write leaves it out and a reader sees it as absent.
    /// </summary>
    public Isset __isset;

    public Achievement() {
    }

    public int Amount {
      get {
        return _amount;
      }
      set {
        __isset.amount = true;
        this._amount = value;
      }
    }

    public bool Daily {
      get {
        return _daily;
      }
      set {
        // Setting Daily to false still marks it present, so Write sends an explicit false rather
        // than omitting the field.
        __isset.daily = true;
        this._daily = value;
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

    public int Parameter {
      get {
        return _parameter;
      }
      set {
        __isset.parameter = true;
        this._parameter = value;
      }
    }

    public int PlayerXp {
      get {
        return _playerXp;
      }
      set {
        __isset.playerXp = true;
        this._playerXp = value;
      }
    }

    public int Priority {
      get {
        return _priority;
      }
      set {
        __isset.priority = true;
        this._priority = value;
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

    public string Screen {
      get {
        return _screen;
      }
      set {
        __isset.screen = true;
        this._screen = value;
      }
    }

    public string ScreenParam {
      get {
        return _screenParam;
      }
      set {
        __isset.screenParam = true;
        this._screenParam = value;
      }
    }

    /// <summary>
    /// Type is read and written as a plain int, and this struct does not interpret its value
    /// anywhere.
    /// </summary>
    public int Type {
      get {
        return _type;
      }
      set {
        __isset.type = true;
        this._type = value;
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

    public int UnlockedBy {
      get {
        return _unlockedBy;
      }
      set {
        __isset.unlockedBy = true;
        this._unlockedBy = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool amount;
      public bool daily;
      public bool id;
      public bool parameter;
      public bool playerXp;
      public bool priority;
      public bool rewardId;
      public bool screen;
      public bool screenParam;
      public bool type;
      public bool unlockLevel;
      public bool unlockedBy;
    }

    /// <summary>
    /// The Reward rows listed under RewardId, the list that MasterData.GetRewardsByID caches.
    /// </summary>
    public List<Reward> Rewards {
      // Nothing is stored on the instance: each access looks up MasterData again, so the list
      // follows the current RewardId, which is 0 if never assigned. master is used without a null
      // check, so a MasterData must be registered with the manager before this property is read.
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
        return master.GetRewardsByID(RewardId);
      }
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
        // The ID mapping is 1 Id, 2 Type, 3 Parameter, 4 Amount, 5 Daily, 6 Priority, 7
        // UnlockLevel, 8 UnlockedBy, 9 Screen, 10 ScreenParam, 11 RewardId and 12 PlayerXp. Write
        // uses the same table, and changing an ID on one side breaks reading of data written by
        // the other.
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
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Parameter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Amount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Daily is the only boolean field. A mismatched type here is skipped, leaving Daily
            // and its flag as they were before Read.
            if (field.Type == TType.Bool) {
              Daily = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Priority = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              UnlockLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              UnlockedBy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              Screen = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              ScreenParam = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              // RewardId is stored as a plain int. It is resolved to Reward rows only when Rewards
              // is read.
              RewardId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              PlayerXp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs, for example a field 13, are skipped with their whole payload, so extra
          // fields in the input do not stop the read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, including skipped ones, so ReadFieldBegin and ReadFieldEnd
        // stay paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Achievement");
      oprot.WriteStructBegin(struc);
      // A single TField is reused for all twelve fields. Each block resets Name, Type and ID
      // before WriteFieldBegin, so no block inherits a stale name or ID from the one before.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.parameter) {
        field.Name = "parameter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Parameter);
        oprot.WriteFieldEnd();
      }
      if (__isset.amount) {
        field.Name = "amount";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Amount);
        oprot.WriteFieldEnd();
      }
      if (__isset.daily) {
        field.Name = "daily";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Daily);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority) {
        field.Name = "priority";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockLevel) {
        field.Name = "unlockLevel";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockedBy);
        oprot.WriteFieldEnd();
      }
      // Screen needs both a non-null value and its flag. Assigning null through the setter sets
      // the flag but still keeps the field out of the output.
      if (Screen != null && __isset.screen) {
        field.Name = "screen";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Screen);
        oprot.WriteFieldEnd();
      }
      if (ScreenParam != null && __isset.screenParam) {
        field.Name = "screenParam";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ScreenParam);
        oprot.WriteFieldEnd();
      }
      // A RewardId of 0 is written when it was assigned, since only the flag is tested.
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      // PlayerXp is field 12 and the last one written, although it comes fifth in ToString's
      // alphabetical order.
      if (__isset.playerXp) {
        field.Name = "playerXp";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayerXp);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct, and Read's loop relies on it to know where the fields
      // end.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Achievement(");
      // __first suppresses the separator before the first present field. For example, with only Id
      // 5 and Type 2 set, the text is "Achievement(Id: 5, Type: 2)".
      bool __first = true;
      if (__isset.amount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Amount: ");
        __sb.Append(Amount);
      }
      if (__isset.daily) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Daily: ");
        __sb.Append(Daily);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.parameter) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Parameter: ");
        __sb.Append(Parameter);
      }
      if (__isset.playerXp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerXp: ");
        __sb.Append(PlayerXp);
      }
      if (__isset.priority) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Priority: ");
        __sb.Append(Priority);
      }
      if (__isset.rewardId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RewardId: ");
        __sb.Append(RewardId);
      }
      if (Screen != null && __isset.screen) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Screen: ");
        __sb.Append(Screen);
      }
      if (ScreenParam != null && __isset.screenParam) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ScreenParam: ");
        __sb.Append(ScreenParam);
      }
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (__isset.unlockLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockLevel: ");
        __sb.Append(UnlockLevel);
      }
      if (__isset.unlockedBy) {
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
