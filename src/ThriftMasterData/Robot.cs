/*
 * Holds one robot row read from a Thrift protocol stream and writes it back, recording in __isset
 * which of its many fields have been assigned. Each property setter raises its flag, and Read
 * assigns through those setters. Write and ToString emit only flagged fields, so unread fields
 * stay out of both. The navigation properties and methods resolve the row's ids (UpgradeInto,
 * ReqModule, ManufactId, AffinityId, FamilyId) against the shared MasterData instance, fetched
 * from the model manager on each call, and most of them give null when a table or row is absent.
 * GetBuffs turns the per-level growth fields into the stat gains between two levels.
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
  /// Thrift struct for one robot body at one grade (MasterData.Robot, keyed by Id), with its base
  /// stats at level 1 and their growth per level.
  /// </summary>
  [Serializable]
  public class Robot : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields default to 0, 0.0, false or null. Whether a field was actually supplied is
    /// tracked separately in __isset, never by its value.
    /// </summary>
    private int _affinityId;
    private double _agility;
    private double _attack;
    private string _attackFXPreset;
    private double _attackGrowth;
    private string _attackImpactFXPreset;
    private int _attackRange;
    private int _buildModuleCount;
    private int _clazz;
    private double _criticalMultiplier;
    private double _criticalRate;
    private double _defense;
    private double _defenseGrowth;
    private string _description;
    private bool _enemyOnly;
    private int _familyId;
    private bool _flying;
    private int _grade;
    private int _hp;
    private double _hpGrowth;
    private int _id;
    private int _initSkillGauge;
    private int _manufactId;
    private string _meleeProjectileFXPreset;
    private string _meleeProjectilePrefab;
    private int _mobility;
    private string _name;
    private int _nextGradeCost;
    private int _numLegs;
    private string _prefab;
    private string _rangedProjectileFXPreset;
    private string _rangedProjectilePrefab;
    private string _refAnimal;
    private int _reqModule;
    private double _shield;
    private int _upgradeInto;
    private int _upgradeModuleCount;
    private int _viewRange;

    /// <summary>
    /// Presence flags, one per field, consulted by Write and ToString; they are raised by the
    /// setters and by Read through them.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Leaves every field at its default and every flag false; values arrive only through Read or
    /// the setters.
    /// </summary>
    public Robot() {
    }

    /// <summary>
    /// Like every setter in this class, this one raises its __isset flag before storing, even for
    /// 0, false or null, so a value assigned in code is always flagged. A null assigned to one of
    /// the string properties is flagged too, but Write and ToString still skip a null string.
    /// </summary>
    public int AffinityId {
      get {
        return _affinityId;
      }
      set {
        __isset.affinityId = true;
        this._affinityId = value;
      }
    }

    /// <summary>
    /// Agility, like Attack, Defense, the critical values and Shield, is a double, and Write sends
    /// it with the Double wire type.
    /// </summary>
    public double Agility {
      get {
        return _agility;
      }
      set {
        __isset.agility = true;
        this._agility = value;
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

    public string AttackFXPreset {
      get {
        return _attackFXPreset;
      }
      set {
        __isset.attackFXPreset = true;
        this._attackFXPreset = value;
      }
    }

    public double AttackGrowth {
      get {
        return _attackGrowth;
      }
      set {
        __isset.attackGrowth = true;
        this._attackGrowth = value;
      }
    }

    public string AttackImpactFXPreset {
      get {
        return _attackImpactFXPreset;
      }
      set {
        __isset.attackImpactFXPreset = true;
        this._attackImpactFXPreset = value;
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

    public int BuildModuleCount {
      get {
        return _buildModuleCount;
      }
      set {
        __isset.buildModuleCount = true;
        this._buildModuleCount = value;
      }
    }

    public int Clazz {
      get {
        return _clazz;
      }
      set {
        __isset.clazz = true;
        this._clazz = value;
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

    public double DefenseGrowth {
      get {
        return _defenseGrowth;
      }
      set {
        __isset.defenseGrowth = true;
        this._defenseGrowth = value;
      }
    }

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
      }
    }

    public bool EnemyOnly {
      get {
        return _enemyOnly;
      }
      set {
        __isset.enemyOnly = true;
        this._enemyOnly = value;
      }
    }

    /// <summary>
    /// GetSkill and CoreModuleAssignment match on FamilyId rather than Id, so robots sharing a
    /// FamilyId get the same skills and the same core-module layout from them.
    /// </summary>
    public int FamilyId {
      get {
        return _familyId;
      }
      set {
        __isset.familyId = true;
        this._familyId = value;
      }
    }

    public bool Flying {
      get {
        return _flying;
      }
      set {
        __isset.flying = true;
        this._flying = value;
      }
    }

    /// <summary>
    /// Stored as given and read directly by Reward.Grade for robot rewards. Nothing here checks it
    /// against the Grade of the robot named by UpgradeInto.
    /// </summary>
    public int Grade {
      get {
        return _grade;
      }
      set {
        __isset.grade = true;
        this._grade = value;
      }
    }

    /// <summary>
    /// Hp is a whole number while HpGrowth is a double; GetBuffs truncates HP gains to whole points
    /// so the two stay consistent.
    /// </summary>
    public int Hp {
      get {
        return _hp;
      }
      set {
        __isset.hp = true;
        this._hp = value;
      }
    }

    /// <summary>
    /// GetBuffs multiplies this by (level - 1) and truncates, so a fractional rate adds an extra
    /// point only on some levels.
    /// </summary>
    public double HpGrowth {
      get {
        return _hpGrowth;
      }
      set {
        __isset.hpGrowth = true;
        this._hpGrowth = value;
      }
    }

    /// <summary>
    /// Key of this row in MasterData.Robot; NextGrade of another robot reaches it through
    /// UpgradeInto, and Reward.RobotReward through ProductId.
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

    public int InitSkillGauge {
      get {
        return _initSkillGauge;
      }
      set {
        __isset.initSkillGauge = true;
        this._initSkillGauge = value;
      }
    }

    /// <summary>
    /// Used only as the key the Manufacturer property looks up in MasterData.Manufacturer.
    /// </summary>
    public int ManufactId {
      get {
        return _manufactId;
      }
      set {
        __isset.manufactId = true;
        this._manufactId = value;
      }
    }

    public string MeleeProjectileFXPreset {
      get {
        return _meleeProjectileFXPreset;
      }
      set {
        __isset.meleeProjectileFXPreset = true;
        this._meleeProjectileFXPreset = value;
      }
    }

    public string MeleeProjectilePrefab {
      get {
        return _meleeProjectilePrefab;
      }
      set {
        __isset.meleeProjectilePrefab = true;
        this._meleeProjectilePrefab = value;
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

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    public int NextGradeCost {
      get {
        return _nextGradeCost;
      }
      set {
        __isset.nextGradeCost = true;
        this._nextGradeCost = value;
      }
    }

    public int NumLegs {
      get {
        return _numLegs;
      }
      set {
        __isset.numLegs = true;
        this._numLegs = value;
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

    public string RangedProjectileFXPreset {
      get {
        return _rangedProjectileFXPreset;
      }
      set {
        __isset.rangedProjectileFXPreset = true;
        this._rangedProjectileFXPreset = value;
      }
    }

    public string RangedProjectilePrefab {
      get {
        return _rangedProjectilePrefab;
      }
      set {
        __isset.rangedProjectilePrefab = true;
        this._rangedProjectilePrefab = value;
      }
    }

    public string RefAnimal {
      get {
        return _refAnimal;
      }
      set {
        __isset.refAnimal = true;
        this._refAnimal = value;
      }
    }

    /// <summary>
    /// Passed by RequiredModule to GetRobotModule as it stands, with no zero check.
    /// </summary>
    public int ReqModule {
      get {
        return _reqModule;
      }
      set {
        __isset.reqModule = true;
        this._reqModule = value;
      }
    }

    public double Shield {
      get {
        return _shield;
      }
      set {
        __isset.shield = true;
        this._shield = value;
      }
    }

    /// <summary>
    /// Id of the next-grade Robot row; 0 is the value NextGrade and IsMaxGrade treat as "no next
    /// grade".
    /// </summary>
    public int UpgradeInto {
      get {
        return _upgradeInto;
      }
      set {
        __isset.upgradeInto = true;
        this._upgradeInto = value;
      }
    }

    public int UpgradeModuleCount {
      get {
        return _upgradeModuleCount;
      }
      set {
        __isset.upgradeModuleCount = true;
        this._upgradeModuleCount = value;
      }
    }

    public int ViewRange {
      get {
        return _viewRange;
      }
      set {
        __isset.viewRange = true;
        this._viewRange = value;
      }
    }

    /// <summary>
    /// Mutable value-type flags, all false on a new instance. Clearing one by hand drops that field
    /// from Write and ToString while its value stays in place.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool affinityId;
      public bool agility;
      public bool attack;
      public bool attackFXPreset;
      public bool attackGrowth;
      public bool attackImpactFXPreset;
      public bool attackRange;
      public bool buildModuleCount;
      public bool clazz;
      public bool criticalMultiplier;
      public bool criticalRate;
      public bool defense;
      public bool defenseGrowth;
      public bool description;
      public bool enemyOnly;
      public bool familyId;
      public bool flying;
      public bool grade;
      public bool hp;
      public bool hpGrowth;
      public bool id;
      public bool initSkillGauge;
      public bool manufactId;
      public bool meleeProjectileFXPreset;
      public bool meleeProjectilePrefab;
      public bool mobility;
      public bool name;
      public bool nextGradeCost;
      public bool numLegs;
      public bool prefab;
      public bool rangedProjectileFXPreset;
      public bool rangedProjectilePrefab;
      public bool refAnimal;
      public bool reqModule;
      public bool shield;
      public bool upgradeInto;
      public bool upgradeModuleCount;
      public bool viewRange;
    }

    /// <summary>
    /// The next grade of the robot (UpgradeInto), or null at the top grade.
    /// </summary>
    public Robot NextGrade {
      // Tests the 0 value first and skips the lookup then. A nonzero UpgradeInto is passed to
      // GetRobot as is, so NextGrade can still be null when IsMaxGrade is false if that row is
      // missing.
      get {
        return UpgradeInto == 0 ? null : Master.GetRobot(UpgradeInto);
      }
    }

    public bool IsMaxGrade {
      get {
        // Tests only the 0 value and does no lookup, so a robot whose UpgradeInto names a missing
        // row is not treated as max grade here.
        return UpgradeInto == 0;
      }
    }

    /// <summary>
    /// The module the robot is built and upgraded from (ReqModule), or null.
    /// </summary>
    public RobotModule RequiredModule {
      get {
        // Unlike NextGrade there is no 0 check, so a robot with ReqModule 0 asks GetRobotModule
        // for id 0.
        return Master.GetRobotModule(ReqModule);
      }
    }

    public Manufacturer Manufacturer {
      get {
        // Master is read once into a local so the null check and TryGetValue both use the same
        // instance.
        MasterData master = Master;
        Manufacturer manufacturer;
        // Returns null both when the Manufacturer map is absent and when ManufactId is not one of
        // its keys.
        if (master.Manufacturer == null || !master.Manufacturer.TryGetValue(ManufactId, out manufacturer))
          return null;
        return manufacturer;
      }
    }

    /// <summary>
    /// The affinity row with Id AffinityId, or null.
    /// </summary>
    public Affinity Affinity {
      get {
        // The affinity table is scanned on every call; a missing table gives null.
        var affinities = Master.Affinity;
        if (affinities == null)
          return null;
        // Find returns the first row whose Id equals AffinityId, or null when none does, so
        // duplicate ids resolve to the earliest row. An unset AffinityId is 0 and matches a row
        // with Id 0 if one exists.
        return affinities.Find(a => a.Id == AffinityId);
      }
    }

    /// <summary>
    /// The family's robot skill in the given slot (1 normal, 2 super), or null.
    /// </summary>
    public RobotSkill GetSkill(int slot) {
      // The match needs both FamilyId and Slot, so every value of the skill table is visited until
      // one fits. A missing table or no match gives null.
      var skills = Master.RobotSkill;
      if (skills == null)
        return null;
      // If several skills share a family and slot, the first one met in the table's enumeration is
      // returned.
      foreach (RobotSkill skill in skills.Values)
        if (skill.FamilyId == FamilyId && skill.Slot == slot)
          return skill;
      return null;
    }

    /// <summary>
    /// Core module id by 1-based slot for the family at the given core version.
    /// </summary>
    public Dictionary<int, int> CoreModuleAssignment(int coreVersion) {
      // A new dictionary on every call, so callers may change it freely. An assignment list with
      // no entries gives an empty dictionary.
      var slots = new Dictionary<int, int>();
      foreach (var assignment in Master.GetCoreModuleAssignmentList(FamilyId, coreVersion))
        slots[assignment.Slot] = assignment.CoreModule;
      return slots;
    }

    /// <summary>
    /// What the stats that grow with level gain from fromLevel to toLevel, keyed by the upper-case
    /// name shown to the player, in the order HP, attack, defense; a stat that gains nothing is
    /// left out. HP grows in whole points, as RobotStats counts it.
    /// </summary>
    public Dictionary<string, float> GetBuffs(int fromLevel, int toLevel) {
      var buffs = new Dictionary<string, float>();
      // The HP gain is the truncated total at toLevel minus the truncated total at fromLevel, not
      // a truncated per-step product, so gains over consecutive ranges add up. With HpGrowth 2.5,
      // the steps 1→2, 2→3 and 3→4 give 2, 3 and 2, and 1→4 gives (int)7.5 - (int)0 = 7, the same
      // sum.
      int hp = (int)(HpGrowth * (toLevel - 1)) - (int)(HpGrowth * (fromLevel - 1));
      // Zero gains are left out, so equal fromLevel and toLevel give an empty dictionary. A
      // toLevel below fromLevel gives negative gains: HpGrowth 2.5 from 4 to 1 gives (int)0 -
      // (int)7.5 = -7.
      if (hp != 0)
        buffs.Add("HP", hp);
      // Attack is not truncated: AttackGrowth 1.5 from level 3 to 5 gives 1.5 * 2 = 3.0. The
      // double is narrowed to float, and only an exact 0 is dropped.
      float attack = (float)(AttackGrowth * (toLevel - fromLevel));
      if (attack != 0)
        buffs.Add("ATTACK", attack);
      // Same formula as attack, using DefenseGrowth. A negative rate or a falling level range
      // yields a negative entry rather than being dropped.
      float defense = (float)(DefenseGrowth * (toLevel - fromLevel));
      if (defense != 0)
        buffs.Add("DEFENSE", defense);
      return buffs;
    }

    /// <summary>
    /// Fetched from the model manager's singleton on every call, so each navigation property
    /// repeats the lookup and reads whichever MasterData instance it holds at that moment.
    /// </summary>
    private static MasterData Master {
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
      }
    }

    /// <summary>
    /// Reads fields in stream order until Stop, assigning through the setters so each value read is
    /// flagged. A field with the wrong wire type is skipped, not converted. For example, if hp (id
    /// 19) arrives as Double, Hp stays 0, __isset.hp stays false and Write will leave it out.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The loop ends only at a Stop field, which Write always emits last.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Each id maps to one property and one expected wire type, and these must agree with
        // Write: ints use I32, flags Bool, doubles Double, and names and asset paths String.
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
              Grade = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              Prefab = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              RefAnimal = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              ManufactId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              AffinityId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              NumLegs = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Bool) {
              Flying = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Bool) {
              EnemyOnly = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              ReqModule = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I32) {
              BuildModuleCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              UpgradeModuleCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              NextGradeCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              UpgradeInto = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              // hp is expected as I32 while hpGrowth, the next id, is expected as Double. Changing
              // either type here without the matching change in Write makes that value be skipped
              // on reading.
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.Double) {
              HpGrowth = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.Double) {
              Attack = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.Double) {
              AttackGrowth = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.Double) {
              Defense = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.Double) {
              DefenseGrowth = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Double) {
              Agility = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.I32) {
              AttackRange = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.I32) {
              ViewRange = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.I32) {
              Mobility = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 29:
            if (field.Type == TType.Double) {
              CriticalRate = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 30:
            if (field.Type == TType.Double) {
              CriticalMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 31:
            if (field.Type == TType.Double) {
              Shield = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 32:
            if (field.Type == TType.I32) {
              InitSkillGauge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 33:
            if (field.Type == TType.String) {
              AttackFXPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 34:
            if (field.Type == TType.String) {
              AttackImpactFXPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 35:
            if (field.Type == TType.String) {
              MeleeProjectilePrefab = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 36:
            if (field.Type == TType.String) {
              MeleeProjectileFXPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 37:
            if (field.Type == TType.String) {
              RangedProjectilePrefab = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 38:
            if (field.Type == TType.String) {
              RangedProjectileFXPreset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids this reader does not know are skipped whole, payload included, so the remaining
          // fields of the row still load.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every field, skipped ones included, is closed before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits flagged fields in ascending id order, 1 through 38, then a Stop field that Read's loop
    /// waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Robot");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field; its Name, Type and ID are overwritten
      // before each WriteFieldBegin.
      TField field = new TField();
      // Numeric and bool fields are written whenever flagged, even when the value is 0 or false.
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
      if (__isset.grade) {
        field.Name = "grade";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Grade);
        oprot.WriteFieldEnd();
      }
      // String fields need a non-null value as well as the flag; a string flagged by assigning
      // null is dropped with no error.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (Prefab != null && __isset.prefab) {
        field.Name = "prefab";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Prefab);
        oprot.WriteFieldEnd();
      }
      if (RefAnimal != null && __isset.refAnimal) {
        field.Name = "refAnimal";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefAnimal);
        oprot.WriteFieldEnd();
      }
      if (__isset.manufactId) {
        field.Name = "manufactId";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ManufactId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityId) {
        field.Name = "affinityId";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AffinityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      if (__isset.numLegs) {
        field.Name = "numLegs";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumLegs);
        oprot.WriteFieldEnd();
      }
      if (__isset.flying) {
        field.Name = "flying";
        field.Type = TType.Bool;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Flying);
        oprot.WriteFieldEnd();
      }
      if (__isset.enemyOnly) {
        field.Name = "enemyOnly";
        field.Type = TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(EnemyOnly);
        oprot.WriteFieldEnd();
      }
      if (__isset.reqModule) {
        field.Name = "reqModule";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReqModule);
        oprot.WriteFieldEnd();
      }
      if (__isset.buildModuleCount) {
        field.Name = "buildModuleCount";
        field.Type = TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuildModuleCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.upgradeModuleCount) {
        field.Name = "upgradeModuleCount";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UpgradeModuleCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.nextGradeCost) {
        field.Name = "nextGradeCost";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NextGradeCost);
        oprot.WriteFieldEnd();
      }
      // A flagged UpgradeInto is written even when it is 0, so a max-grade row keeps its explicit
      // 0 through a write and read.
      if (__isset.upgradeInto) {
        field.Name = "upgradeInto";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UpgradeInto);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.hpGrowth) {
        field.Name = "hpGrowth";
        field.Type = TType.Double;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(HpGrowth);
        oprot.WriteFieldEnd();
      }
      if (__isset.attack) {
        field.Name = "attack";
        field.Type = TType.Double;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Attack);
        oprot.WriteFieldEnd();
      }
      if (__isset.attackGrowth) {
        field.Name = "attackGrowth";
        field.Type = TType.Double;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AttackGrowth);
        oprot.WriteFieldEnd();
      }
      if (__isset.defense) {
        field.Name = "defense";
        field.Type = TType.Double;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Defense);
        oprot.WriteFieldEnd();
      }
      if (__isset.defenseGrowth) {
        field.Name = "defenseGrowth";
        field.Type = TType.Double;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DefenseGrowth);
        oprot.WriteFieldEnd();
      }
      if (__isset.agility) {
        field.Name = "agility";
        field.Type = TType.Double;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Agility);
        oprot.WriteFieldEnd();
      }
      if (__isset.attackRange) {
        field.Name = "attackRange";
        field.Type = TType.I32;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AttackRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.viewRange) {
        field.Name = "viewRange";
        field.Type = TType.I32;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ViewRange);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobility) {
        field.Name = "mobility";
        field.Type = TType.I32;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Mobility);
        oprot.WriteFieldEnd();
      }
      if (__isset.criticalRate) {
        field.Name = "criticalRate";
        field.Type = TType.Double;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CriticalRate);
        oprot.WriteFieldEnd();
      }
      if (__isset.criticalMultiplier) {
        field.Name = "criticalMultiplier";
        field.Type = TType.Double;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CriticalMultiplier);
        oprot.WriteFieldEnd();
      }
      if (__isset.shield) {
        field.Name = "shield";
        field.Type = TType.Double;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Shield);
        oprot.WriteFieldEnd();
      }
      if (__isset.initSkillGauge) {
        field.Name = "initSkillGauge";
        field.Type = TType.I32;
        field.ID = 32;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InitSkillGauge);
        oprot.WriteFieldEnd();
      }
      if (AttackFXPreset != null && __isset.attackFXPreset) {
        field.Name = "attackFXPreset";
        field.Type = TType.String;
        field.ID = 33;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AttackFXPreset);
        oprot.WriteFieldEnd();
      }
      if (AttackImpactFXPreset != null && __isset.attackImpactFXPreset) {
        field.Name = "attackImpactFXPreset";
        field.Type = TType.String;
        field.ID = 34;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AttackImpactFXPreset);
        oprot.WriteFieldEnd();
      }
      if (MeleeProjectilePrefab != null && __isset.meleeProjectilePrefab) {
        field.Name = "meleeProjectilePrefab";
        field.Type = TType.String;
        field.ID = 35;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MeleeProjectilePrefab);
        oprot.WriteFieldEnd();
      }
      if (MeleeProjectileFXPreset != null && __isset.meleeProjectileFXPreset) {
        field.Name = "meleeProjectileFXPreset";
        field.Type = TType.String;
        field.ID = 36;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MeleeProjectileFXPreset);
        oprot.WriteFieldEnd();
      }
      if (RangedProjectilePrefab != null && __isset.rangedProjectilePrefab) {
        field.Name = "rangedProjectilePrefab";
        field.Type = TType.String;
        field.ID = 37;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RangedProjectilePrefab);
        oprot.WriteFieldEnd();
      }
      if (RangedProjectileFXPreset != null && __isset.rangedProjectileFXPreset) {
        field.Name = "rangedProjectileFXPreset";
        field.Type = TType.String;
        field.ID = 38;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RangedProjectileFXPreset);
        oprot.WriteFieldEnd();
      }
      // The Stop field ends the struct on the wire; without it a reader's field loop would run on
      // into whatever follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields alphabetically by property name, unlike Write's id order; a robot with
    /// no flags set prints "Robot()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Robot(");
      // __first keeps the separator off the first emitted field. With only Id 12 and Grade 3 set,
      // the result is "Robot(Grade: 3, Id: 12)".
      bool __first = true;
      if (__isset.affinityId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AffinityId: ");
        __sb.Append(AffinityId);
      }
      if (__isset.agility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Agility: ");
        // Double values go through StringBuilder's default number formatting, which uses the
        // current culture, so the decimal separator can differ between machines.
        __sb.Append(Agility);
      }
      if (__isset.attack) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Attack: ");
        __sb.Append(Attack);
      }
      // String fields print only when flagged and non-null, the same rule Write applies.
      if (AttackFXPreset != null && __isset.attackFXPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackFXPreset: ");
        __sb.Append(AttackFXPreset);
      }
      if (__isset.attackGrowth) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackGrowth: ");
        __sb.Append(AttackGrowth);
      }
      if (AttackImpactFXPreset != null && __isset.attackImpactFXPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackImpactFXPreset: ");
        __sb.Append(AttackImpactFXPreset);
      }
      if (__isset.attackRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AttackRange: ");
        __sb.Append(AttackRange);
      }
      if (__isset.buildModuleCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BuildModuleCount: ");
        __sb.Append(BuildModuleCount);
      }
      if (__isset.clazz) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Clazz: ");
        __sb.Append(Clazz);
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
      if (__isset.defenseGrowth) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DefenseGrowth: ");
        __sb.Append(DefenseGrowth);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (__isset.enemyOnly) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnemyOnly: ");
        __sb.Append(EnemyOnly);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
      }
      if (__isset.flying) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Flying: ");
        __sb.Append(Flying);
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
      if (__isset.hpGrowth) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HpGrowth: ");
        __sb.Append(HpGrowth);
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
      if (__isset.manufactId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ManufactId: ");
        __sb.Append(ManufactId);
      }
      if (MeleeProjectileFXPreset != null && __isset.meleeProjectileFXPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MeleeProjectileFXPreset: ");
        __sb.Append(MeleeProjectileFXPreset);
      }
      if (MeleeProjectilePrefab != null && __isset.meleeProjectilePrefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MeleeProjectilePrefab: ");
        __sb.Append(MeleeProjectilePrefab);
      }
      if (__isset.mobility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mobility: ");
        __sb.Append(Mobility);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.nextGradeCost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NextGradeCost: ");
        __sb.Append(NextGradeCost);
      }
      if (__isset.numLegs) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NumLegs: ");
        __sb.Append(NumLegs);
      }
      if (Prefab != null && __isset.prefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Prefab: ");
        __sb.Append(Prefab);
      }
      if (RangedProjectileFXPreset != null && __isset.rangedProjectileFXPreset) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RangedProjectileFXPreset: ");
        __sb.Append(RangedProjectileFXPreset);
      }
      if (RangedProjectilePrefab != null && __isset.rangedProjectilePrefab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RangedProjectilePrefab: ");
        __sb.Append(RangedProjectilePrefab);
      }
      if (RefAnimal != null && __isset.refAnimal) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RefAnimal: ");
        __sb.Append(RefAnimal);
      }
      if (__isset.reqModule) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ReqModule: ");
        __sb.Append(ReqModule);
      }
      if (__isset.shield) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Shield: ");
        __sb.Append(Shield);
      }
      if (__isset.upgradeInto) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UpgradeInto: ");
        __sb.Append(UpgradeInto);
      }
      if (__isset.upgradeModuleCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UpgradeModuleCount: ");
        __sb.Append(UpgradeModuleCount);
      }
      if (__isset.viewRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ViewRange: ");
        __sb.Append(ViewRange);
      }
      // The closing parenthesis is appended even when no field was emitted.
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
