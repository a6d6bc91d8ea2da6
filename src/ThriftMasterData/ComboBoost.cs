/*
 * Holds four i32 values, Hp, Mobility, AttackRange and InitSkillGauge, as Thrift fields 1 to 4 in
 * that order. Read decodes them through the setters, so each value read raises its __isset flag.
 * Write emits flagged fields by id, and ToString prints flagged fields alphabetically. No
 * arithmetic happens here; values, including zero and negative numbers, are stored exactly as
 * read.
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
  /// Thrift struct for the combo boost of one pilot (MasterData.ComboBoost, keyed by pilot id): what
  /// the pilot adds on a robot whose manufacturer its organization belongs to.
  /// </summary>
  [Serializable]
  public class ComboBoost : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields are listed alphabetically, not by wire id. The ids are hp 1, mobility 2,
    /// attackRange 3 and initSkillGauge 4.
    /// </summary>
    private int _attackRange;
    private int _hp;
    private int _initSkillGauge;
    private int _mobility;

    /// <summary>
    /// A flag stays false until its setter runs, which lets Write tell an unset value from an
    /// explicit 0.
    /// </summary>
    public Isset __isset;

    public ComboBoost() {
    }

    public int AttackRange {
      get {
        return _attackRange;
      }
      set {
        __isset.attackRange = true;
        this._attackRange = value;
      }
    }

    public int Hp {
      get {
        return _hp;
      }
      set {
        __isset.hp = true;
        this._hp = value;
      }
    }

    public int InitSkillGauge {
      get {
        return _initSkillGauge;
      }
      set {
        __isset.initSkillGauge = true;
        this._initSkillGauge = value;
      }
    }

    public int Mobility {
      get {
        return _mobility;
      }
      set {
        __isset.mobility = true;
        this._mobility = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool attackRange;
      public bool hp;
      public bool initSkillGauge;
      public bool mobility;
    }

    /// <summary>
    /// Reading stops at the stop field. Each case reads only when the wire type is I32; otherwise
    /// the value is skipped and the property keeps its old value and flag. Read does not reset
    /// earlier state on a reused instance.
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
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Mobility = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              AttackRange = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              InitSkillGauge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped so that input carrying extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// The field ids and types written here must match the cases in Read for a round trip to
    /// restore the same values.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ComboBoost");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobility) {
        field.Name = "mobility";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Mobility);
        oprot.WriteFieldEnd();
      }
      if (__isset.attackRange) {
        field.Name = "attackRange";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AttackRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.initSkillGauge) {
        field.Name = "initSkillGauge";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InitSkillGauge);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: with Hp = 50 and AttackRange = 1 set, the result is ComboBoost(AttackRange: 1, Hp:
    /// 50), in alphabetical order rather than by id.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ComboBoost(");
      bool __first = true;
      if (__isset.attackRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackRange: ");
        __sb.Append(AttackRange);
      }
      if (__isset.hp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Hp: ");
        __sb.Append(Hp);
      }
      if (__isset.initSkillGauge) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InitSkillGauge: ");
        __sb.Append(InitSkillGauge);
      }
      if (__isset.mobility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mobility: ");
        __sb.Append(Mobility);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
