/*
 * Holds one skill row and moves it to and from a Thrift protocol. Each property setter records in
 * __isset that a value was supplied. Read fills the properties from the wire through those
 * setters, so the flags follow what was actually received, and Write and ToString emit only
 * flagged fields. ReqCoreVer is neither stored nor serialized; it is worked out on every get by
 * scanning the RobotSkill table of the shared master data for rows that name this skill. Read
 * never clears flags set earlier, so fields missing from a stream keep their previous values when
 * an instance is read twice.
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
  /// Thrift struct for one skill (MasterData.Skill, keyed by Id). SkillEffects are SkillEffect ids;
  /// PrimaryEffect indexes SkillEffects.
  /// </summary>
  [Serializable]
  public class Skill : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing store for the properties below, each paired with a flag of the same name in Isset.
    /// Only setting through the property raises that flag, so assigning one of these fields
    /// directly would leave its value out of Write and ToString.
    /// </summary>
    private string _desc;
    private string _descShort;
    private string _fxPreset;
    private string _iconName;
    private int _id;
    private bool _isIntangible;
    private string _name;
    private int _primaryEffect;
    private string _projectileFxPreset;
    private string _projectilePrefab;
    private int _projectileType;
    private List<int> _skillEffects;

    /// <summary>
    /// A struct, so every flag starts false in a new Skill. Clearing a flag here drops that field
    /// from the next Write without touching its value.
    /// </summary>
    public Isset __isset;

    public Skill() {
    }

    public string Desc {
      get {
        return _desc;
      }
      // Setting null still raises the flag. Write and ToString also test string properties for
      // null, so a null string is left out of the output either way.
      set {
        __isset.desc = true;
        this._desc = value;
      }
    }

    public string DescShort {
      get {
        return _descShort;
      }
      set {
        __isset.descShort = true;
        this._descShort = value;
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

    public string IconName {
      get {
        return _iconName;
      }
      set {
        __isset.iconName = true;
        this._iconName = value;
      }
    }

    /// <summary>
    /// Written whenever its flag is set, even at 0, because value-type properties get no null
    /// check; the same holds for IsIntangible, PrimaryEffect and ProjectileType.
    /// </summary>
    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public bool IsIntangible {
      get {
        return _isIntangible;
      }
      set {
        __isset.isIntangible = true;
        this._isIntangible = value;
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

    public int PrimaryEffect {
      get {
        return _primaryEffect;
      }
      set {
        __isset.primaryEffect = true;
        this._primaryEffect = value;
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

    public int ProjectileType {
      get {
        return _projectileType;
      }
      set {
        __isset.projectileType = true;
        this._projectileType = value;
      }
    }

    /// <summary>
    /// The list is held by reference, so adding to the returned list changes what Write sends
    /// without any setter call. Read replaces it with a new list each time field 6 arrives.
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

    /// <summary>
    /// One flag per property, all false in a fresh instance. Read raises a flag only when its field
    /// arrives with the expected wire type, since a mismatched type is skipped before any setter
    /// runs.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool desc;
      public bool descShort;
      public bool fxPreset;
      public bool iconName;
      public bool id;
      public bool isIntangible;
      public bool name;
      public bool primaryEffect;
      public bool projectileFxPreset;
      public bool projectilePrefab;
      public bool projectileType;
      public bool skillEffects;
    }

    /// <summary>
    /// The core version a robot needs for this skill: the lowest ReqCoreVer of the RobotSkill
    /// rows that give it, or 0 when no robot skill does (pilot skills need none).
    /// </summary>
    public int ReqCoreVer {
      get {
        // The whole master data is fetched and the RobotSkill map rescanned on every get, so the
        // cost grows with the table size. A null map falls through to the 0 result.
        var robotSkills = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>().RobotSkill;
        int reqCoreVer = 0;
        // Needed because reqCoreVer starts at 0: a bare less-than test against that start would
        // reject every positive value. For example, rows for this Id with ReqCoreVer 3 then 2 give
        // 3 first, taken because found is false, then 2 because 2 < 3, so the result is 2.
        bool found = false;
        if (robotSkills != null) {
          foreach (RobotSkill robotSkill in robotSkills.Values) {
            // Rows for other skills never match. A later row equal to the current minimum is not
            // taken, which leaves the result unchanged.
            if (robotSkill.SkillId == Id && (!found || robotSkill.ReqCoreVer < reqCoreVer)) {
              reqCoreVer = robotSkill.ReqCoreVer;
              found = true;
            }
          }
        }
        return reqCoreVer;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order the stream gives them. A known ID is
    /// accepted only with its expected wire type; a mismatched type or an unknown ID is skipped
    /// whole so the stream stays aligned for the next field header.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Desc = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              DescShort = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              IconName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so a repeated field 6 keeps only its last
                // elements rather than appending to them.
                SkillEffects = new List<int>();
                // The count from the list header decides how many I32 values are read, and a count
                // of 0 leaves an empty, non-null list.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  SkillEffects.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              PrimaryEffect = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              ProjectileType = iprot.ReadI32();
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
            if (field.Type == TType.String) {
              FxPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Bool) {
              IsIntangible = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, skipped ones included, to close it before the next header is
        // read.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ascending ID order from 1 to 12, each only if its flag is set and, for
    /// strings and the list, the value is non-null. It then writes the Stop marker that ends Read's
    /// loop on the other side.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Skill");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; its name, type and ID are all overwritten before
      // each WriteFieldBegin.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Desc != null && __isset.desc) {
        field.Name = "desc";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Desc);
        oprot.WriteFieldEnd();
      }
      if (DescShort != null && __isset.descShort) {
        field.Name = "descShort";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DescShort);
        oprot.WriteFieldEnd();
      }
      if (IconName != null && __isset.iconName) {
        field.Name = "iconName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(IconName);
        oprot.WriteFieldEnd();
      }
      if (SkillEffects != null && __isset.skillEffects) {
        field.Name = "skillEffects";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          // The header declares I32 elements and the current count. The list must not change while
          // the loop below runs, since enumerating a List that is modified mid-loop throws.
          oprot.WriteListBegin(new TList(TType.I32, SkillEffects.Count));
          foreach (int _iter3 in SkillEffects)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.primaryEffect) {
        field.Name = "primaryEffect";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PrimaryEffect);
        oprot.WriteFieldEnd();
      }
      if (__isset.projectileType) {
        field.Name = "projectileType";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProjectileType);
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
      if (FxPreset != null && __isset.fxPreset) {
        field.Name = "fxPreset";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FxPreset);
        oprot.WriteFieldEnd();
      }
      if (__isset.isIntangible) {
        field.Name = "isIntangible";
        field.Type = TType.Bool;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsIntangible);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists the flagged, non-null fields in alphabetical property order, not wire order; __first
    /// keeps the separator off the first entry. For example, with only Id 7 and Name "A" set, the
    /// result is Skill(Id: 7, Name: A).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Skill(");
      bool __first = true;
      if (Desc != null && __isset.desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc: ");
        __sb.Append(Desc);
      }
      if (DescShort != null && __isset.descShort) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DescShort: ");
        __sb.Append(DescShort);
      }
      if (FxPreset != null && __isset.fxPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FxPreset: ");
        __sb.Append(FxPreset);
      }
      if (IconName != null && __isset.iconName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IconName: ");
        __sb.Append(IconName);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.isIntangible) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsIntangible: ");
        __sb.Append(IsIntangible);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.primaryEffect) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PrimaryEffect: ");
        __sb.Append(PrimaryEffect);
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
      if (__isset.projectileType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectileType: ");
        __sb.Append(ProjectileType);
      }
      if (SkillEffects != null && __isset.skillEffects) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillEffects: ");
        __sb.Append(SkillEffects);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
