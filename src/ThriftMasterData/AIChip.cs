/*
 * Holds one AI chip's master-data record and moves it to and from a Thrift protocol. Read fills
 * the properties from numbered fields, Write emits only the fields whose __isset flag is on, and
 * ToString lists those same set fields. Every property setter raises its flag, so assigning any
 * value, even a default one, marks that field for writing. The filter methods and GetBuffs serve
 * the chip lists: the instance filters compare a candidate chip against this chip, and the static
 * filters test a single buff above zero.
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
  /// Thrift struct for one AI chip: its crafting recipe, behaviour settings and buffs.
  /// </summary>
  [Serializable]
  public class AIChip : TAbstractBase, TBase
  {
    private List<int> _aiChipModuleAmounts;
    private int _bulletSpeedBuff;
    private int _dashMeleeBuff;
    private int _defenseBuff;
    private int _defenseRate;
    private string _icon;
    private int _id;
    private string _name;
    private string _prefab;
    private string _primaryTarget;
    private string _range;
    private int _sourceAiChip;
    private List<int> _sourceAiChipModules;

    /// <summary>
    /// Public flags that record which properties have been assigned. Write and ToString consult
    /// them, so clearing a flag hides its field from both even though the value stays.
    /// </summary>
    public Isset __isset;

    public AIChip() {
    }

    /// <summary>
    /// The setter stores the reference it is given, so later changes to that list show through this
    /// chip.
    /// </summary>
    public List<int> AiChipModuleAmounts {
      get {
        return _aiChipModuleAmounts;
      }
      set {
        __isset.aiChipModuleAmounts = true;
        this._aiChipModuleAmounts = value;
      }
    }

    public int BulletSpeedBuff {
      get {
        return _bulletSpeedBuff;
      }
      set {
        __isset.bulletSpeedBuff = true;
        this._bulletSpeedBuff = value;
      }
    }

    public int DashMeleeBuff {
      get {
        return _dashMeleeBuff;
      }
      set {
        __isset.dashMeleeBuff = true;
        this._dashMeleeBuff = value;
      }
    }

    public int DefenseBuff {
      get {
        return _defenseBuff;
      }
      set {
        __isset.defenseBuff = true;
        this._defenseBuff = value;
      }
    }

    public int DefenseRate {
      get {
        return _defenseRate;
      }
      set {
        __isset.defenseRate = true;
        this._defenseRate = value;
      }
    }

    public string Icon {
      get {
        return _icon;
      }
      set {
        __isset.icon = true;
        this._icon = value;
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

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    public string Prefab {
      get {
        return _prefab;
      }
      set {
        __isset.prefab = true;
        this._prefab = value;
      }
    }

    public string PrimaryTarget {
      get {
        return _primaryTarget;
      }
      set {
        __isset.primaryTarget = true;
        this._primaryTarget = value;
      }
    }

    public string Range {
      get {
        return _range;
      }
      set {
        __isset.range = true;
        this._range = value;
      }
    }

    public int SourceAiChip {
      get {
        return _sourceAiChip;
      }
      set {
        __isset.sourceAiChip = true;
        this._sourceAiChip = value;
      }
    }

    public List<int> SourceAiChipModules {
      get {
        return _sourceAiChipModules;
      }
      set {
        __isset.sourceAiChipModules = true;
        this._sourceAiChipModules = value;
      }
    }

    /// <summary>
    /// Because Isset is a struct, a copy of __isset is independent of the chip's own flags. A new
    /// chip starts with every flag false.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool aiChipModuleAmounts;
      public bool bulletSpeedBuff;
      public bool dashMeleeBuff;
      public bool defenseBuff;
      public bool defenseRate;
      public bool icon;
      public bool id;
      public bool name;
      public bool prefab;
      public bool primaryTarget;
      public bool range;
      public bool sourceAiChip;
      public bool sourceAiChipModules;
    }

    /// <summary>
    /// The kinds of filter that MasterData keeps for the AI chip lists. EFFECT filters test a
    /// buff; the others match chips that share one setting with a sample chip.
    /// </summary>
    public enum AIChipFilterType {
      /// <summary>
      /// Member order gives the numeric values 0 to 3 when a member is cast to int.
      /// </summary>
      EFFECT,
      DEFENSE_RATE,
      PRIMARY_TARGET,
      RANGE,
    }

    /// <summary>
    /// Passed as a filter, so each sample chip gives its own function; two functions of the same
    /// chip are equal, which lets MasterData find and remove them again.
    /// </summary>
    public bool FilterBySameRange(AIChip chip) {
      // Compares with string equality, so two chips with a null Range match each other. chip must
      // not be null.
      return chip.Range == Range;
    }

    public bool FilterBySamePrimaryTarget(AIChip chip) {
      return chip.PrimaryTarget == PrimaryTarget;
    }

    /// <summary>
    /// Because it compares against this chip's own value, the sample chip always matches itself.
    /// </summary>
    public bool FilterBySameDefenseRate(AIChip chip) {
      return chip.DefenseRate == DefenseRate;
    }

    /// <summary>
    /// Static, so one shared function serves every caller. A buff of zero or below fails the test.
    /// </summary>
    public static bool FilterByDefense(AIChip chip) {
      return chip.DefenseBuff > 0;
    }

    public static bool FilterByDashMelee(AIChip chip) {
      return chip.DashMeleeBuff > 0;
    }

    public static bool FilterByBulletSpeed(AIChip chip) {
      return chip.BulletSpeedBuff > 0;
    }

    /// <summary>
    /// The chip's buffs above zero as pairs of the upper-case name shown to the player and the
    /// value, in the order defense, dash melee, bullet speed. A new list on each call.
    /// </summary>
    public List<KeyValuePair<string, double>> GetBuffs() {
      // Example: DefenseBuff 5, DashMeleeBuff 0 and BulletSpeedBuff 2 give ("DEFENSE", 5) and
      // ("BULLET SPEED", 2). The int values widen to double.
      List<KeyValuePair<string, double>> buffs = new List<KeyValuePair<string, double>>();
      if (DefenseBuff > 0) {
        buffs.Add(new KeyValuePair<string, double>("DEFENSE", DefenseBuff));
      }
      if (DashMeleeBuff > 0) {
        buffs.Add(new KeyValuePair<string, double>("DASH MELEE", DashMeleeBuff));
      }
      if (BulletSpeedBuff > 0) {
        buffs.Add(new KeyValuePair<string, double>("BULLET SPEED", BulletSpeedBuff));
      }
      return buffs;
    }

    /// <summary>
    /// Reads fields in any order until the Stop marker. A field absent from the input keeps its
    /// current value and flag, so reading into a reused chip mixes old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // The only exit is the Stop field, so the loop does not end normally on a stream that lacks
      // one.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop marks the end of the struct and carries no field number or value.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Fields are matched by number, not by name. Each case accepts only its expected wire type
        // and skips anything else, which keeps the stream aligned for the next field.
        switch (field.ID)
        {
          case 1:
            // Assigning through the property also sets __isset.id.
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
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Prefab = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Range = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              PrimaryTarget = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              DefenseRate = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              SourceAiChip = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Field 9 is a list of 32-bit ints: the header gives the count, and exactly that many
          // elements follow.
          case 9:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so a repeated field 9 keeps only the last
                // list read.
                SourceAiChipModules = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                // The loop follows the count in the header. A count of zero leaves an empty but
                // non-null list with its flag set.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  SourceAiChipModules.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.List) {
              {
                // Field 10 follows the same rules as field 9.
                AiChipModuleAmounts = new List<int>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  int _elem5;
                  _elem5 = iprot.ReadI32();
                  AiChipModuleAmounts.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              DefenseBuff = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              DashMeleeBuff = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              BulletSpeedBuff = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field numbers are skipped, so input that carries extra fields can still be
          // read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes each field, whether it was read or skipped.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the fields in number order, 1 to 13, reusing one TField. A field is written only when
    /// its flag is set and, for strings and lists, its value is not null.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("AIChip");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Ints have no null state, so the flag alone decides. An Id of 0 that was assigned is still
      // written.
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // A string that is flagged but null is left out rather than written as empty.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      if (Prefab != null && __isset.prefab) {
        field.Name = "prefab";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Prefab);
        oprot.WriteFieldEnd();
      }
      if (Range != null && __isset.range) {
        field.Name = "range";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Range);
        oprot.WriteFieldEnd();
      }
      if (PrimaryTarget != null && __isset.primaryTarget) {
        field.Name = "primaryTarget";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PrimaryTarget);
        oprot.WriteFieldEnd();
      }
      if (__isset.defenseRate) {
        field.Name = "defenseRate";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefenseRate);
        oprot.WriteFieldEnd();
      }
      if (__isset.sourceAiChip) {
        field.Name = "sourceAiChip";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SourceAiChip);
        oprot.WriteFieldEnd();
      }
      // An empty list that is flagged is written as a header with a count of 0 and no elements.
      if (SourceAiChipModules != null && __isset.sourceAiChipModules) {
        field.Name = "sourceAiChipModules";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The header carries the element type and the current Count, which must match the number
          // of elements written after it.
          oprot.WriteListBegin(new TList(TType.I32, SourceAiChipModules.Count));
          foreach (int _iter6 in SourceAiChipModules)
          {
            oprot.WriteI32(_iter6);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (AiChipModuleAmounts != null && __isset.aiChipModuleAmounts) {
        field.Name = "aiChipModuleAmounts";
        field.Type = TType.List;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, AiChipModuleAmounts.Count));
          foreach (int _iter7 in AiChipModuleAmounts)
          {
            oprot.WriteI32(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.defenseBuff) {
        field.Name = "defenseBuff";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefenseBuff);
        oprot.WriteFieldEnd();
      }
      if (__isset.dashMeleeBuff) {
        field.Name = "dashMeleeBuff";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DashMeleeBuff);
        oprot.WriteFieldEnd();
      }
      if (__isset.bulletSpeedBuff) {
        field.Name = "bulletSpeedBuff";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BulletSpeedBuff);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what lets Read's loop end, so it must follow the last field.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists the set fields in alphabetical property order, not in Write's numeric order. A chip
    /// with no fields set prints as AIChip().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AIChip(");
      bool __first = true;
      if (AiChipModuleAmounts != null && __isset.aiChipModuleAmounts) {
        // __first keeps the separator off the first entry.
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AiChipModuleAmounts: ");
        __sb.Append(AiChipModuleAmounts);
      }
      if (__isset.bulletSpeedBuff) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BulletSpeedBuff: ");
        __sb.Append(BulletSpeedBuff);
      }
      if (__isset.dashMeleeBuff) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DashMeleeBuff: ");
        __sb.Append(DashMeleeBuff);
      }
      if (__isset.defenseBuff) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DefenseBuff: ");
        __sb.Append(DefenseBuff);
      }
      if (__isset.defenseRate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DefenseRate: ");
        __sb.Append(DefenseRate);
      }
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (Prefab != null && __isset.prefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Prefab: ");
        __sb.Append(Prefab);
      }
      if (PrimaryTarget != null && __isset.primaryTarget) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PrimaryTarget: ");
        __sb.Append(PrimaryTarget);
      }
      if (Range != null && __isset.range) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Range: ");
        __sb.Append(Range);
      }
      if (__isset.sourceAiChip) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SourceAiChip: ");
        __sb.Append(SourceAiChip);
      }
      if (SourceAiChipModules != null && __isset.sourceAiChipModules) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SourceAiChipModules: ");
        __sb.Append(SourceAiChipModules);
      }
      // The closing parenthesis is added even when no field was set.
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
