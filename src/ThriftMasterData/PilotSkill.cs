/*
 * Carries one pilot skill row through a Thrift protocol and resolves its references into
 * MasterData. Read and Write use field IDs 1 to 11, where ID 9 is a list of doubles and the rest
 * are integers or a string, and every setter raises the matching __isset flag that Write and
 * ToString check. The Skill and SkillLevels properties fetch MasterData from the shared model
 * manager on each access and look up SkillId and LevelPattern there.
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
  /// Thrift struct for one pilot skill (MasterData.PilotSkill, keyed by Id): the Skill a pilot family
  /// has in a slot from grade ReqGrade.
  /// </summary>
  [Serializable]
  public class PilotSkill : TAbstractBase, TBase
  {
    private int _activationLimit;
    private int _activationType;
    /// <summary>
    /// Matched against Pilot.FamilyId by Pilot.GetSkill, together with _slot.
    /// </summary>
    private int _familyId;
    private int _id;
    /// <summary>
    /// Key handed to GetSkillLevelsForPattern by SkillLevels.
    /// </summary>
    private int _levelPattern;
    private string _pilotPhrase;
    /// <summary>
    /// Read replaces this list with a new one each time field 9 arrives; the setter stores the
    /// caller's list itself, so later changes to that list show up here and in Write.
    /// </summary>
    private List<double> _probabilities;
    /// <summary>
    /// Grade from which the family has this skill; Pilot.GetSkill does not check it.
    /// </summary>
    private int _reqGrade;
    /// <summary>
    /// Key into MasterData.Skill, resolved by the Skill property.
    /// </summary>
    private int _skillId;
    /// <summary>
    /// Position matched by the slot argument of Pilot.GetSkill.
    /// </summary>
    private int _slot;
    private int _targetType;

    /// <summary>
    /// Raised by the setters; Write and ToString skip any field whose flag is false.
    /// </summary>
    public Isset __isset;

    public PilotSkill() {
    }

    public int ActivationLimit {
      get {
        return _activationLimit;
      }
      set {
        __isset.activationLimit = true;
        this._activationLimit = value;
      }
    }

    public int ActivationType {
      get {
        return _activationType;
      }
      set {
        __isset.activationType = true;
        this._activationType = value;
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

    public int Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public int LevelPattern {
      get {
        return _levelPattern;
      }
      set {
        __isset.levelPattern = true;
        this._levelPattern = value;
      }
    }

    public string PilotPhrase {
      get {
        return _pilotPhrase;
      }
      set {
        __isset.pilotPhrase = true;
        this._pilotPhrase = value;
      }
    }

    /// <summary>
    /// Setting the list raises the flag even for null, but Write and ToString skip a null list.
    /// </summary>
    public List<double> Probabilities {
      get {
        return _probabilities;
      }
      set {
        __isset.probabilities = true;
        this._probabilities = value;
      }
    }

    public int ReqGrade {
      get {
        return _reqGrade;
      }
      set {
        __isset.reqGrade = true;
        this._reqGrade = value;
      }
    }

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
      public bool activationLimit;
      public bool activationType;
      public bool familyId;
      public bool id;
      public bool levelPattern;
      public bool pilotPhrase;
      public bool probabilities;
      public bool reqGrade;
      public bool skillId;
      public bool slot;
      public bool targetType;
    }

    /// <summary>
    /// The skill levels of LevelPattern, by level.
    /// </summary>
    public Dictionary<int, SkillLevel> SkillLevels {
      get {
        // Passes LevelPattern as is, including 0 when the field was never set, and returns
        // whatever GetSkillLevelsForPattern gives for it.
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>().GetSkillLevelsForPattern(LevelPattern);
      }
    }

    /// <summary>
    /// The skill named by SkillId, or null when the table has none.
    /// </summary>
    public Skill Skill {
      get {
        MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
        Skill skill;
        // Null both when MasterData has no Skill table and when SkillId has no row in it.
        if (master.Skill == null || !master.Skill.TryGetValue(SkillId, out skill))
          return null;
        return skill;
      }
    }

    /// <summary>
    /// Loops to the Stop marker, dispatching on field ID; a known ID with an unexpected wire type
    /// and any unknown ID are skipped, and fields absent from the input keep their previous values
    /// and flags.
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
              ReqGrade = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              ActivationType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              ActivationLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            // The list header gives the element count, and exactly that many doubles are read
            // before ReadListEnd. Example: a header with count 3 followed by 0.5, 0.3 and 0.2
            // leaves Probabilities as [0.5, 0.3, 0.2]. A count of 0 yields an empty, non-null list
            // with its flag raised.
            if (field.Type == TType.List) {
              {
                // A new list on every read, so a second field 9 in the same input replaces the
                // first rather than extending it.
                Probabilities = new List<double>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  double _elem2;
                  _elem2 = iprot.ReadDouble();
                  Probabilities.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              TargetType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.String) {
              PilotPhrase = iprot.ReadString();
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
    /// Emits set fields in ID order 1 to 11 with one reused TField header; the list and the phrase
    /// also need non-null values.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PilotSkill");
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
      if (__isset.reqGrade) {
        field.Name = "reqGrade";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReqGrade);
        oprot.WriteFieldEnd();
      }
      if (__isset.activationType) {
        field.Name = "activationType";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ActivationType);
        oprot.WriteFieldEnd();
      }
      if (__isset.activationLimit) {
        field.Name = "activationLimit";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ActivationLimit);
        oprot.WriteFieldEnd();
      }
      if (Probabilities != null && __isset.probabilities) {
        field.Name = "probabilities";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Double elements and the current count, which must equal the number
          // of WriteDouble calls that follow for Read to consume the list correctly.
          oprot.WriteListBegin(new TList(TType.Double, Probabilities.Count));
          foreach (double _iter3 in Probabilities)
          {
            oprot.WriteDouble(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.targetType) {
        field.Name = "targetType";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetType);
        oprot.WriteFieldEnd();
      }
      if (PilotPhrase != null && __isset.pilotPhrase) {
        field.Name = "pilotPhrase";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PilotPhrase);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the reader's field loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Alphabetical property order, with unset fields and a null list or phrase omitted. Example:
    /// only Slot 1 and SkillId 40 set gives "PilotSkill(SkillId: 40, Slot: 1)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PilotSkill(");
      bool __first = true;
      if (__isset.activationLimit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ActivationLimit: ");
        __sb.Append(ActivationLimit);
      }
      if (__isset.activationType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ActivationType: ");
        __sb.Append(ActivationType);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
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
      if (PilotPhrase != null && __isset.pilotPhrase) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PilotPhrase: ");
        __sb.Append(PilotPhrase);
      }
      if (Probabilities != null && __isset.probabilities) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Probabilities: ");
        __sb.Append(Probabilities);
      }
      if (__isset.reqGrade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ReqGrade: ");
        __sb.Append(ReqGrade);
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
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
