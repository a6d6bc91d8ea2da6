/*
 * Models one robot skill entry of fourteen fields and converts it to and from a Thrift protocol
 * stream. Each setter records assignment in __isset. Write sends only flagged fields, and flagged
 * strings only when they are non-null, in ascending wire ID order from 1 to 14. ToString prints
 * the same set of fields alphabetically. Read loops over field headers until Stop, accepts each
 * known ID only with its expected wire type, and skips everything else. Two computed properties
 * reach into the master data on each access: SkillLevelPattern resolves LevelPattern to skill
 * levels, and RequiredCoreVersion resolves ReqCoreVer to a CoreVersion entry.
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
  /// Thrift struct for one robot skill (MasterData.RobotSkill, keyed by Id): the Skill a robot family
  /// has in a slot (a RobotSkillSlot value).
  /// </summary>
  [Serializable]
  public class RobotSkill : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields are listed alphabetically, not by wire ID; the ID of each field exists only
    /// in Read and Write, so reordering or renaming these does not change the format.
    /// </summary>
    private string _animation;
    private int _animationVariant;
    private int _familyId;
    private int _gauge;
    private int _gridPatternId;
    private string _hexIcon;
    private int _id;
    private int _levelPattern;
    private int _range;
    private int _reqCoreVer;
    private bool _rotateIcon;
    private int _skillId;
    private int _slot;
    private int _targetType;

    /// <summary>
    /// One flag per backing field. Every public setter raises its flag and nothing lowers one, so a
    /// flag records that the property was ever assigned, including to 0, false or null.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// No field is assigned, so a fresh instance has every flag false, and Write on it emits only
    /// the Stop marker.
    /// </summary>
    public RobotSkill() {
    }

    public string Animation {
      get {
        return _animation;
      }
      set {
        __isset.animation = true;
        this._animation = value;
      }
    }

    public int AnimationVariant {
      get {
        return _animationVariant;
      }
      set {
        __isset.animationVariant = true;
        this._animationVariant = value;
      }
    }

    public int FamilyId {
      get {
        return _familyId;
      }
      set {
        __isset.familyId = true;
        this._familyId = value;
      }
    }

    public int Gauge {
      get {
        return _gauge;
      }
      set {
        __isset.gauge = true;
        this._gauge = value;
      }
    }

    public int GridPatternId {
      get {
        return _gridPatternId;
      }
      set {
        __isset.gridPatternId = true;
        this._gridPatternId = value;
      }
    }

    public string HexIcon {
      get {
        return _hexIcon;
      }
      set {
        __isset.hexIcon = true;
        this._hexIcon = value;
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

    /// <summary>
    /// LevelPattern is the key SkillLevelPattern passes to GetSkillLevelsForPattern.
    /// </summary>
    public int LevelPattern {
      get {
        return _levelPattern;
      }
      set {
        __isset.levelPattern = true;
        this._levelPattern = value;
      }
    }

    public int Range {
      get {
        return _range;
      }
      set {
        __isset.range = true;
        this._range = value;
      }
    }

    /// <summary>
    /// ReqCoreVer is the key RequiredCoreVersion looks up in the master data's CoreVersion
    /// dictionary.
    /// </summary>
    public int ReqCoreVer {
      get {
        return _reqCoreVer;
      }
      set {
        __isset.reqCoreVer = true;
        this._reqCoreVer = value;
      }
    }

    /// <summary>
    /// RotateIcon is the only boolean field. Read accepts it only with wire type Bool, and Write
    /// sends it with WriteBool.
    /// </summary>
    public bool RotateIcon {
      get {
        return _rotateIcon;
      }
      set {
        __isset.rotateIcon = true;
        this._rotateIcon = value;
      }
    }

    /// <summary>
    /// SkillId and FamilyId are plain ints here; unlike LevelPattern and ReqCoreVer, this class
    /// does not resolve them to other records.
    /// </summary>
    public int SkillId {
      get {
        return _skillId;
      }
      set {
        __isset.skillId = true;
        this._skillId = value;
      }
    }

    public int Slot {
      get {
        return _slot;
      }
      set {
        __isset.slot = true;
        this._slot = value;
      }
    }

    public int TargetType {
      get {
        return _targetType;
      }
      set {
        __isset.targetType = true;
        this._targetType = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool animation;
      public bool animationVariant;
      public bool familyId;
      public bool gauge;
      public bool gridPatternId;
      public bool hexIcon;
      public bool id;
      public bool levelPattern;
      public bool range;
      public bool reqCoreVer;
      public bool rotateIcon;
      public bool skillId;
      public bool slot;
      public bool targetType;
    }

    /// <summary>
    /// The skill levels of LevelPattern, by level.
    /// </summary>
    public Dictionary<int, SkillLevel> SkillLevelPattern {
      // The master data is fetched and GetSkillLevelsForPattern is called on every access, with
      // nothing cached, so repeated reads repeat the lookup. The levelPattern flag is not
      // consulted, so an unset LevelPattern passes 0.
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>().GetSkillLevelsForPattern(LevelPattern);
      }
    }

    /// <summary>
    /// The core version the skill needs, or null when the table has none.
    /// </summary>
    public CoreVersion RequiredCoreVersion {
      get {
        // The master data is fetched again on each read of this property.
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        CoreVersion version;
        // Null comes back when the CoreVersion dictionary is absent or has no key equal to
        // ReqCoreVer; for example, ReqCoreVer 3 against keys 1 and 2 gives null. The reqCoreVer
        // flag is not checked, so an unset value looks up key 0.
        if (master.CoreVersion == null || !master.CoreVersion.TryGetValue(ReqCoreVer, out version))
          return null;
        return version;
      }
    }

    /// <summary>
    /// Values already held are not cleared, so reading into a reused instance keeps every field the
    /// stream omits, together with its flag.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // The loop ends only on a Stop header. Fields may arrive in any order, and a repeated ID
      // overwrites the earlier value.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // IDs 1 to 9, 11 and 14 must be I32, IDs 10 and 12 must be String, and ID 13 must be Bool.
        // A known ID with any other type is skipped like an unknown one, leaving its property and
        // flag unchanged.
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
              FamilyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SkillId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              LevelPattern = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              ReqCoreVer = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              Gauge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              TargetType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              Range = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              Animation = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              AnimationVariant = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.String) {
              HexIcon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Bool) {
              RotateIcon = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              GridPatternId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs, such as fields from a wider schema, are skipped whole so the next
          // ReadFieldBegin lands on a field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every field, including skipped ones, which keeps begin and end
        // calls paired for the protocol.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("RobotSkill");
      oprot.WriteStructBegin(struc);
      // One TField is reused, with its name, type and ID overwritten before each WriteFieldBegin.
      TField field = new TField();
      // Fields go out in ascending ID order. Int and bool fields depend only on their flag, so an
      // explicitly set 0 or false is still sent.
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.familyId) {
        field.Name = "familyId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FamilyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
        oprot.WriteFieldEnd();
      }
      if (__isset.skillId) {
        field.Name = "skillId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SkillId);
        oprot.WriteFieldEnd();
      }
      if (__isset.levelPattern) {
        field.Name = "levelPattern";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LevelPattern);
        oprot.WriteFieldEnd();
      }
      if (__isset.reqCoreVer) {
        field.Name = "reqCoreVer";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReqCoreVer);
        oprot.WriteFieldEnd();
      }
      if (__isset.gauge) {
        field.Name = "gauge";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Gauge);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetType) {
        field.Name = "targetType";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetType);
        oprot.WriteFieldEnd();
      }
      if (__isset.range) {
        field.Name = "range";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Range);
        oprot.WriteFieldEnd();
      }
      // An Animation or HexIcon set to null keeps its flag but is not written, so after a round
      // trip it reads back as unset.
      if (Animation != null && __isset.animation) {
        field.Name = "animation";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Animation);
        oprot.WriteFieldEnd();
      }
      if (__isset.animationVariant) {
        field.Name = "animationVariant";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AnimationVariant);
        oprot.WriteFieldEnd();
      }
      if (HexIcon != null && __isset.hexIcon) {
        field.Name = "hexIcon";
        field.Type = TType.String;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HexIcon);
        oprot.WriteFieldEnd();
      }
      // A RotateIcon set to false is written as false, because only the flag decides.
      if (__isset.rotateIcon) {
        field.Name = "rotateIcon";
        field.Type = TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(RotateIcon);
        oprot.WriteFieldEnd();
      }
      if (__isset.gridPatternId) {
        field.Name = "gridPatternId";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GridPatternId);
        oprot.WriteFieldEnd();
      }
      // This Stop marker is what ends Read's loop on the other side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Set fields are listed in alphabetical property order, not wire ID order, joined by ", ";
    /// with only Id 5 and Slot 2 set the result is RobotSkill(Id: 5, Slot: 2).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RobotSkill(");
      // __first suppresses the separator before whichever set field happens to come first.
      bool __first = true;
      if (Animation != null && __isset.animation) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Animation: ");
        __sb.Append(Animation);
      }
      if (__isset.animationVariant) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AnimationVariant: ");
        __sb.Append(AnimationVariant);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
      }
      if (__isset.gauge) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gauge: ");
        __sb.Append(Gauge);
      }
      if (__isset.gridPatternId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GridPatternId: ");
        __sb.Append(GridPatternId);
      }
      if (HexIcon != null && __isset.hexIcon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HexIcon: ");
        __sb.Append(HexIcon);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.levelPattern) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LevelPattern: ");
        __sb.Append(LevelPattern);
      }
      if (__isset.range) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Range: ");
        __sb.Append(Range);
      }
      if (__isset.reqCoreVer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ReqCoreVer: ");
        __sb.Append(ReqCoreVer);
      }
      if (__isset.rotateIcon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RotateIcon: ");
        // A bool appends as True or False.
        __sb.Append(RotateIcon);
      }
      if (__isset.skillId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillId: ");
        __sb.Append(SkillId);
      }
      if (__isset.slot) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Slot: ");
        __sb.Append(Slot);
      }
      if (__isset.targetType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TargetType: ");
        __sb.Append(TargetType);
      }
      // With no field set, the result is just RobotSkill().
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
