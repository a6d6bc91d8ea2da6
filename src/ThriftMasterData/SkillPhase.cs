/*
 * Holds one skill phase as Thrift data: targeting values, projectile values, area-effect radii,
 * effect presets and a list of integer skill effects. Every property setter also raises that
 * field's flag in the public Isset struct, and Write emits only fields whose flag is raised, so a
 * freshly constructed instance serializes as an empty struct. Read walks incoming fields by
 * numeric ID and assigns through the same setters, which raises the same flags. A read-then-write
 * round trip therefore keeps exactly the fields that were present in the input. ToString uses the
 * same flags to build a readable dump.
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
  /// Thrift struct for one phase of a skill (not a MasterData table). Radii are stored times 100.
  /// </summary>
  [Serializable]
  public class SkillPhase : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields hold values only. Presence is tracked separately in __isset, so a zero here
    /// can mean either never set or explicitly set to zero.
    /// </summary>
    private int _effectRadius;
    private int _effectRadiusGrow;
    private string _fxPreset;
    private double _projectileDuration;
    private string _projectileFxPreset;
    private string _projectilePrefab;
    private double _projectileRange;
    private double _projectileSpeed;
    private int _projectileType;
    private int _rangeType;
    /// <summary>
    /// The setter stores the caller's list reference as is, so later changes to that list show up
    /// in the next Write or ToString.
    /// </summary>
    private List<int> _skillEffects;
    private int _targetCount;
    private int _targetType;

    /// <summary>
    /// Public and mutable, so code can clear a flag directly to drop a field from Write and
    /// ToString without touching its value. Being a struct field, it starts with every flag false.
    /// </summary>
    public Isset __isset;

    public SkillPhase() {
    }

    public int EffectRadius {
      get {
        return _effectRadius;
      }
      // Raises the flag even for a value of 0, so an explicit zero is still written. Every other
      // setter below follows the same pattern.
      set {
        __isset.effectRadius = true;
        this._effectRadius = value;
      }
    }

    public int EffectRadiusGrow {
      get {
        return _effectRadiusGrow;
      }
      set {
        __isset.effectRadiusGrow = true;
        this._effectRadiusGrow = value;
      }
    }

    public string FxPreset {
      get {
        return _fxPreset;
      }
      set {
        __isset.fxPreset = true;
        this._fxPreset = value;
      }
    }

    public double ProjectileDuration {
      get {
        return _projectileDuration;
      }
      set {
        __isset.projectileDuration = true;
        this._projectileDuration = value;
      }
    }

    public string ProjectileFxPreset {
      get {
        return _projectileFxPreset;
      }
      set {
        __isset.projectileFxPreset = true;
        this._projectileFxPreset = value;
      }
    }

    public string ProjectilePrefab {
      get {
        return _projectilePrefab;
      }
      set {
        __isset.projectilePrefab = true;
        this._projectilePrefab = value;
      }
    }

    public double ProjectileRange {
      get {
        return _projectileRange;
      }
      set {
        __isset.projectileRange = true;
        this._projectileRange = value;
      }
    }

    public double ProjectileSpeed {
      get {
        return _projectileSpeed;
      }
      set {
        __isset.projectileSpeed = true;
        this._projectileSpeed = value;
      }
    }

    public int ProjectileType {
      get {
        return _projectileType;
      }
      set {
        __isset.projectileType = true;
        this._projectileType = value;
      }
    }

    public int RangeType {
      get {
        return _rangeType;
      }
      set {
        __isset.rangeType = true;
        this._rangeType = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag, but Write and ToString also test for null, so a null
    /// list is left out of both.
    /// </summary>
    public List<int> SkillEffects {
      get {
        return _skillEffects;
      }
      set {
        __isset.skillEffects = true;
        this._skillEffects = value;
      }
    }

    public int TargetCount {
      get {
        return _targetCount;
      }
      set {
        __isset.targetCount = true;
        this._targetCount = value;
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

    /// <summary>
    /// One flag per field, named after the backing field. Because it is a value type, copying
    /// __isset copies the flags rather than sharing them.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool effectRadius;
      public bool effectRadiusGrow;
      public bool fxPreset;
      public bool projectileDuration;
      public bool projectileFxPreset;
      public bool projectilePrefab;
      public bool projectileRange;
      public bool projectileSpeed;
      public bool projectileType;
      public bool rangeType;
      public bool skillEffects;
      public bool targetCount;
      public bool targetType;
    }

    /// <summary>
    /// Reads fields until the Stop marker, matching each by its numeric ID and expected wire type.
    /// A known ID arriving with a different type is skipped, and so is any unknown ID, so data with
    /// extra or retyped fields still parses. Nothing is reset first, so fields absent from the
    /// input keep whatever value and flag the instance already had.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop is the terminator Write emits after the last field. Without this check the loop has
        // no other exit.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.List) {
              {
                // A new list is made for each occurrence of field 1, so a repeated field 1
                // replaces the earlier list rather than appending to it.
                SkillEffects = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header. For example, a header count of 3
                // reads exactly three I32 values before ReadListEnd.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  SkillEffects.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              // Skipping consumes the whole value of the mismatched type, keeping the stream
              // aligned on the next field header.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              TargetType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              TargetCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              RangeType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              ProjectileType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              ProjectileSpeed = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              ProjectileRange = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Double) {
              ProjectileDuration = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              ProjectilePrefab = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              ProjectileFxPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              EffectRadius = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              EffectRadiusGrow = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.String) {
              FxPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are consumed and discarded, leaving every property and flag
          // untouched.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Pairs with ReadFieldBegin for every field, whether the field was read or skipped.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ascending ID order, each only if its flag is set. List and string fields
    /// also need a non-null value, so one that is flagged but null is left out without error. The
    /// single TField is reused, with Name, Type and ID overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SkillPhase");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (SkillEffects != null && __isset.skillEffects) {
        field.Name = "skillEffects";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The list header carries the element type and count. Read uses that count to know how
          // many I32 values follow.
          oprot.WriteListBegin(new TList(TType.I32, SkillEffects.Count));
          foreach (int _iter3 in SkillEffects)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.targetType) {
        field.Name = "targetType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetType);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetCount) {
        field.Name = "targetCount";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.rangeType) {
        field.Name = "rangeType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RangeType);
        oprot.WriteFieldEnd();
      }
      if (__isset.projectileType) {
        field.Name = "projectileType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProjectileType);
        oprot.WriteFieldEnd();
      }
      if (__isset.projectileSpeed) {
        field.Name = "projectileSpeed";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ProjectileSpeed);
        oprot.WriteFieldEnd();
      }
      if (__isset.projectileRange) {
        field.Name = "projectileRange";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ProjectileRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.projectileDuration) {
        field.Name = "projectileDuration";
        field.Type = TType.Double;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ProjectileDuration);
        oprot.WriteFieldEnd();
      }
      if (ProjectilePrefab != null && __isset.projectilePrefab) {
        field.Name = "projectilePrefab";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ProjectilePrefab);
        oprot.WriteFieldEnd();
      }
      if (ProjectileFxPreset != null && __isset.projectileFxPreset) {
        field.Name = "projectileFxPreset";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ProjectileFxPreset);
        oprot.WriteFieldEnd();
      }
      if (__isset.effectRadius) {
        field.Name = "effectRadius";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EffectRadius);
        oprot.WriteFieldEnd();
      }
      if (__isset.effectRadiusGrow) {
        field.Name = "effectRadiusGrow";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EffectRadiusGrow);
        oprot.WriteFieldEnd();
      }
      if (FxPreset != null && __isset.fxPreset) {
        field.Name = "fxPreset";
        field.Type = TType.String;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FxPreset);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends Read's loop on the receiving side. It must come after the
      // last field and before WriteStructEnd.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists present fields as "Name: value" pairs in alphabetical property order, not field ID
    /// order. __first keeps the separator off the first pair, so with only TargetCount = 2 set the
    /// result is SkillPhase(TargetCount: 2), and with nothing set it is SkillPhase().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SkillPhase(");
      bool __first = true;
      if (__isset.effectRadius) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EffectRadius: ");
        __sb.Append(EffectRadius);
      }
      if (__isset.effectRadiusGrow) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EffectRadiusGrow: ");
        __sb.Append(EffectRadiusGrow);
      }
      // String and list entries use the same null-and-flag test as Write, so ToString shows what
      // Write would emit.
      if (FxPreset != null && __isset.fxPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FxPreset: ");
        __sb.Append(FxPreset);
      }
      if (__isset.projectileDuration) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileDuration: ");
        __sb.Append(ProjectileDuration);
      }
      if (ProjectileFxPreset != null && __isset.projectileFxPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileFxPreset: ");
        __sb.Append(ProjectileFxPreset);
      }
      if (ProjectilePrefab != null && __isset.projectilePrefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectilePrefab: ");
        __sb.Append(ProjectilePrefab);
      }
      if (__isset.projectileRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileRange: ");
        __sb.Append(ProjectileRange);
      }
      if (__isset.projectileSpeed) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileSpeed: ");
        __sb.Append(ProjectileSpeed);
      }
      if (__isset.projectileType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileType: ");
        __sb.Append(ProjectileType);
      }
      if (__isset.rangeType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RangeType: ");
        __sb.Append(RangeType);
      }
      if (SkillEffects != null && __isset.skillEffects) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillEffects: ");
        __sb.Append(SkillEffects);
      }
      if (__isset.targetCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TargetCount: ");
        __sb.Append(TargetCount);
      }
      if (__isset.targetType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TargetType: ");
        __sb.Append(TargetType);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
