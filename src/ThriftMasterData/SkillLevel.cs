/*
 * Holds one skill level row, converts it to and from a Thrift protocol, and answers whether a
 * character level meets its requirement. Setters raise __isset flags, Read fills fields through
 * those setters, and Write and ToString emit only flagged fields. The two level checks read
 * ReqLevel alone; Cost, Level and PatternId play no part in them.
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
  /// Thrift struct for one level of a skill level pattern (MasterData.SkillLevel): its cash Cost and
  /// the character level (robot level, or pilot grade) it needs.
  /// </summary>
  [Serializable]
  public class SkillLevel : TAbstractBase, TBase
  {
    /// <summary>
    /// All four fields are ints, so every flagged one is written, including a value of 0. Assigning
    /// them directly instead of through the properties leaves the flag false and the value
    /// unwritten.
    /// </summary>
    private int _cost;
    private int _level;
    private int _patternId;
    private int _reqLevel;

    /// <summary>
    /// A struct, so all flags start false in a new instance. Read raises only the flags of fields
    /// that arrive with the I32 wire type.
    /// </summary>
    public Isset __isset;

    public SkillLevel() {
    }

    public int Cost {
      get {
        return _cost;
      }
      set {
        __isset.cost = true;
        this._cost = value;
      }
    }

    public int Level {
      get {
        return _level;
      }
      set {
        __isset.level = true;
        this._level = value;
      }
    }

    public int PatternId {
      get {
        return _patternId;
      }
      set {
        __isset.patternId = true;
        this._patternId = value;
      }
    }

    public int ReqLevel {
      get {
        return _reqLevel;
      }
      set {
        __isset.reqLevel = true;
        this._reqLevel = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool cost;
      public bool level;
      public bool patternId;
      public bool reqLevel;
    }

    /// <summary>
    /// Whether a character of the given level may take this skill level.
    /// </summary>
    public bool IsAvailableForCharacterLevel(int characterLevel) {
      // The bound is inclusive: with ReqLevel 5, level 5 passes and level 4 fails. If ReqLevel was
      // never set it is 0, so any level of 0 or more passes.
      return characterLevel >= ReqLevel;
    }

    /// <summary>
    /// Whether the given character level is still below what this skill level needs.
    /// </summary>
    public bool IsCapped(int characterLevel) {
      // Exact negation of the check above, so ReqLevel 5 caps level 4 but not level 5. Both
      // methods follow any change to that rule, since this one only calls the other.
      return !IsAvailableForCharacterLevel(characterLevel);
    }

    /// <summary>
    /// IDs are 1 PatternId, 2 Level, 3 ReqLevel and 4 Cost, all I32. Another wire type on a known
    /// ID, or an unknown ID, is skipped so later fields still parse, and the loop ends only at the
    /// Stop marker.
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
              PatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              ReqLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Cost = iprot.ReadI32();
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
    /// Emits in ID order, so PatternId comes first and Cost last, unlike ToString's alphabetical
    /// order. It ends with the Stop marker that Read waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SkillLevel");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.patternId) {
        field.Name = "patternId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PatternId);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.reqLevel) {
        field.Name = "reqLevel";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReqLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.cost) {
        field.Name = "cost";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cost);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// For example, with PatternId 1, Level 2, ReqLevel 10 and Cost 500 all set, the result is
    /// SkillLevel(Cost: 500, Level: 2, PatternId: 1, ReqLevel: 10).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SkillLevel(");
      bool __first = true;
      if (__isset.cost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cost: ");
        __sb.Append(Cost);
      }
      if (__isset.level) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Level: ");
        __sb.Append(Level);
      }
      if (__isset.patternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PatternId: ");
        __sb.Append(PatternId);
      }
      if (__isset.reqLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ReqLevel: ");
        __sb.Append(ReqLevel);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
