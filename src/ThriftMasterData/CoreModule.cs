/*
 * Holds one core module record from master data and moves it to and from a Thrift protocol stream.
 * Each public property stores its value in a private field and raises the matching flag in
 * __isset. Write and ToString read those flags, so only assigned fields are written or printed.
 * Read walks the incoming fields by numeric ID and assigns each one through its property, which
 * sets the flag as well. A record that has been read therefore writes back the same set of fields,
 * with unknown or mistyped fields left out.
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
  /// Thrift struct for one core module, its crafting recipe and the stats it adds to a robot.
  /// </summary>
  [Serializable]
  public class CoreModule : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields for the properties below. Assigning one of these fields directly does not
    /// touch __isset, so Write would leave that value out; always assign through the property.
    /// </summary>
    private double _agility;
    private int _amount;
    private double _attack;
    private int _attackRange;
    private int _cost;
    private double _criticalMultiplier;
    private double _criticalRate;
    private double _defense;
    private int _grade;
    private int _hp;
    private string _icon;
    private int _id;
    private int _initSkillGauge;
    private bool _isCraftable;
    private int _minRobotLevel;
    private int _mobility;
    /// <summary>
    /// Stays null until something assigns it or Read meets field 6. The setter stores the reference
    /// it is given, so the caller and this record share one list.
    /// </summary>
    private List<int> _sourceCoreModules;
    private int _sourceCoreSubmodule;

    /// <summary>
    /// One flag per property, all false in a new instance because the struct starts at its default.
    /// The flags are public, so clearing one stops Write from emitting that field while the stored
    /// value stays in place.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Nothing is marked set here, so Write on a fresh instance emits only the stop marker.
    /// </summary>
    public CoreModule() {
    }

    public double Agility {
      get {
        return _agility;
      }
      // The flag is raised whatever the value is. Setting Agility to 0.0 still makes Write emit
      // field 13 with 0.0, which is different from never setting it.
      set {
        __isset.agility = true;
        this._agility = value;
      }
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

    public double Attack {
      get {
        return _attack;
      }
      set {
        __isset.attack = true;
        this._attack = value;
      }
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

    public int Cost {
      get {
        return _cost;
      }
      set {
        __isset.cost = true;
        this._cost = value;
      }
    }

    public double CriticalMultiplier {
      get {
        return _criticalMultiplier;
      }
      set {
        __isset.criticalMultiplier = true;
        this._criticalMultiplier = value;
      }
    }

    public double CriticalRate {
      get {
        return _criticalRate;
      }
      set {
        __isset.criticalRate = true;
        this._criticalRate = value;
      }
    }

    public double Defense {
      get {
        return _defense;
      }
      set {
        __isset.defense = true;
        this._defense = value;
      }
    }

    public int Grade {
      get {
        return _grade;
      }
      set {
        __isset.grade = true;
        this._grade = value;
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

    public string Icon {
      get {
        return _icon;
      }
      // Assigning null still raises the flag, but Write and ToString both test for null first, so
      // a null Icon is never emitted.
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

    public int InitSkillGauge {
      get {
        return _initSkillGauge;
      }
      set {
        __isset.initSkillGauge = true;
        this._initSkillGauge = value;
      }
    }

    public bool IsCraftable {
      get {
        return _isCraftable;
      }
      set {
        __isset.isCraftable = true;
        this._isCraftable = value;
      }
    }

    public int MinRobotLevel {
      get {
        return _minRobotLevel;
      }
      set {
        __isset.minRobotLevel = true;
        this._minRobotLevel = value;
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

    public List<int> SourceCoreModules {
      get {
        return _sourceCoreModules;
      }
      // As with Icon, a null list marks the field as set, yet Write and ToString both skip it.
      set {
        __isset.sourceCoreModules = true;
        this._sourceCoreModules = value;
      }
    }

    public int SourceCoreSubmodule {
      get {
        return _sourceCoreSubmodule;
      }
      set {
        __isset.sourceCoreSubmodule = true;
        this._sourceCoreSubmodule = value;
      }
    }

    /// <summary>
    /// The flags are kept apart from the values because a value such as 0 or false cannot show
    /// whether a field was assigned.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool agility;
      public bool amount;
      public bool attack;
      public bool attackRange;
      public bool cost;
      public bool criticalMultiplier;
      public bool criticalRate;
      public bool defense;
      public bool grade;
      public bool hp;
      public bool icon;
      public bool id;
      public bool initSkillGauge;
      public bool isCraftable;
      public bool minRobotLevel;
      public bool mobility;
      public bool sourceCoreModules;
      public bool sourceCoreSubmodule;
    }

    /// <summary>
    /// Fills this instance from the stream. It does not reset anything first, so a field missing
    /// from the stream keeps both its earlier value and its earlier flag.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Every field header carries a type and an ID. A Stop header ends the struct, and Write
        // always puts one at the end.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch uses the numeric ID and ignores the field name. These IDs must match the ones
        // Write uses, for example 1 for id and 6 for sourceCoreModules.
        switch (field.ID)
        {
          case 1:
            // If the ID is known but the type is not the one expected, the value is skipped, not
            // misread. This keeps the stream aligned for the next header, and the property keeps
            // its earlier value.
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Grade = iprot.ReadI32();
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
          case 5:
            if (field.Type == TType.Bool) {
              IsCraftable = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one each time field 6 arrives, so a second
                // occurrence does not append to the first.
                SourceCoreModules = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                // The loop runs for the count taken from the list header. A count of 0 leaves an
                // empty list that is not null and whose flag is set, so Write emits it again as an
                // empty list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  SourceCoreModules.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              SourceCoreSubmodule = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              Amount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              MinRobotLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Double) {
              Attack = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Double) {
              Defense = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Double) {
              Agility = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              AttackRange = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I32) {
              Mobility = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Double) {
              CriticalRate = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Double) {
              CriticalMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              InitSkillGauge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping unknown IDs lets a stream with more fields than this struct knows about still
          // be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This is called for every field, including skipped ones, so that begin and end calls stay
        // paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits only the fields whose flag is set, in ascending ID order. Reference fields also need a
    /// non-null value to be emitted.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CoreModule");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused. Each block overwrites Name, Type and ID before
      // WriteFieldBegin, so none of the three may be left out when a field is added.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      if (__isset.grade) {
        field.Name = "grade";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Grade);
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
      if (__isset.isCraftable) {
        field.Name = "isCraftable";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsCraftable);
        oprot.WriteFieldEnd();
      }
      // The list header records the element type and SourceCoreModules.Count, and one I32 follows
      // for each element. With three elements, the header says 3 and then three I32 values follow.
      if (SourceCoreModules != null && __isset.sourceCoreModules) {
        field.Name = "sourceCoreModules";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, SourceCoreModules.Count));
          foreach (int _iter3 in SourceCoreModules)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.sourceCoreSubmodule) {
        field.Name = "sourceCoreSubmodule";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SourceCoreSubmodule);
        oprot.WriteFieldEnd();
      }
      if (__isset.amount) {
        field.Name = "amount";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Amount);
        oprot.WriteFieldEnd();
      }
      if (__isset.minRobotLevel) {
        field.Name = "minRobotLevel";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinRobotLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.attack) {
        field.Name = "attack";
        field.Type = TType.Double;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Attack);
        oprot.WriteFieldEnd();
      }
      if (__isset.defense) {
        field.Name = "defense";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Defense);
        oprot.WriteFieldEnd();
      }
      if (__isset.agility) {
        field.Name = "agility";
        field.Type = TType.Double;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Agility);
        oprot.WriteFieldEnd();
      }
      if (__isset.attackRange) {
        field.Name = "attackRange";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AttackRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobility) {
        field.Name = "mobility";
        field.Type = TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Mobility);
        oprot.WriteFieldEnd();
      }
      if (__isset.criticalRate) {
        field.Name = "criticalRate";
        field.Type = TType.Double;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CriticalRate);
        oprot.WriteFieldEnd();
      }
      if (__isset.criticalMultiplier) {
        field.Name = "criticalMultiplier";
        field.Type = TType.Double;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CriticalMultiplier);
        oprot.WriteFieldEnd();
      }
      if (__isset.initSkillGauge) {
        field.Name = "initSkillGauge";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InitSkillGauge);
        oprot.WriteFieldEnd();
      }
      // Read's loop only ends at a Stop field, so leaving this out would make a reader run past
      // the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Gives a text form listing only the set fields. Properties appear in alphabetical order, not
    /// ID order. With only Id=5 and Grade=3 set, the result is "CoreModule(Grade: 3, Id: 5)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CoreModule(");
      // __first stays true until the first field is written, so a comma goes only between entries.
      // With no fields set, the result is "CoreModule()".
      bool __first = true;
      if (__isset.agility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Agility: ");
        // StringBuilder formats doubles with the current culture, so the decimal separator in this
        // text can change from one machine to another.
        __sb.Append(Agility);
      }
      if (__isset.amount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Amount: ");
        __sb.Append(Amount);
      }
      if (__isset.attack) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Attack: ");
        __sb.Append(Attack);
      }
      if (__isset.attackRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackRange: ");
        __sb.Append(AttackRange);
      }
      if (__isset.cost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cost: ");
        __sb.Append(Cost);
      }
      if (__isset.criticalMultiplier) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CriticalMultiplier: ");
        __sb.Append(CriticalMultiplier);
      }
      if (__isset.criticalRate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CriticalRate: ");
        __sb.Append(CriticalRate);
      }
      if (__isset.defense) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Defense: ");
        __sb.Append(Defense);
      }
      if (__isset.grade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade: ");
        __sb.Append(Grade);
      }
      if (__isset.hp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Hp: ");
        __sb.Append(Hp);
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
      if (__isset.initSkillGauge) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InitSkillGauge: ");
        __sb.Append(InitSkillGauge);
      }
      if (__isset.isCraftable) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsCraftable: ");
        // A bool is printed as "True" or "False".
        __sb.Append(IsCraftable);
      }
      if (__isset.minRobotLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinRobotLevel: ");
        __sb.Append(MinRobotLevel);
      }
      if (__isset.mobility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mobility: ");
        __sb.Append(Mobility);
      }
      if (SourceCoreModules != null && __isset.sourceCoreModules) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SourceCoreModules: ");
        __sb.Append(SourceCoreModules);
      }
      if (__isset.sourceCoreSubmodule) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SourceCoreSubmodule: ");
        __sb.Append(SourceCoreSubmodule);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
