/*
 * Holds one row of the pilot master table and moves it through a Thrift protocol. Read fills the
 * properties from field IDs 1 to 19, and Write emits them again. Every property setter records in
 * __isset that its field was given, and Write and ToString consult those flags: a field never set
 * or read is left out, while a set field goes out even if it holds 0. The navigation members
 * resolve the numeric ids against the MasterData instance held by the shared model manager,
 * fetched anew on each call, and the player check goes through the Gamer model held there.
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
  /// Thrift struct for one pilot at one grade (MasterData.Pilot, keyed by Id). Atk, Defense, Hp and
  /// Agility are the boosts it gives, as fractions (0.15 is +15%).
  /// </summary>
  [Serializable]
  public class Pilot : TAbstractBase, TBase
  {
    private double _agility;
    private double _atk;
    /// <summary>
    /// Modules needed to build the pilot; CanUnlock treats 0 or less as not buildable rather than
    /// free.
    /// </summary>
    private int _buildModuleCount;
    private string _catchPhrase;
    private string _comboDesc;
    private int _defaultStrategy;
    private double _defense;
    private string _description;
    /// <summary>
    /// Shared by every grade of one pilot; GetSkill matches PilotSkill rows on it.
    /// </summary>
    private int _familyId;
    /// <summary>
    /// Grade number of this row; PilotGrade rows are keyed by the same number.
    /// </summary>
    private int _grade;
    private double _hp;
    private int _id;
    private string _name;
    private int _nextGradeCost;
    /// <summary>
    /// Key into MasterData.Organization, resolved by the Organization property.
    /// </summary>
    private int _orgId;
    /// <summary>
    /// Key into MasterData.Race, resolved by the Race property.
    /// </summary>
    private int _raceId;
    /// <summary>
    /// Key passed unchanged to GetPilotModule by RequiredModule.
    /// </summary>
    private int _reqModule;
    /// <summary>
    /// Id of the next-grade pilot. 0 marks the top grade for IsMaxGrade, UpgradeIntoPilot and
    /// CanUpgrade, and UpgradeFromPilot follows this link backwards.
    /// </summary>
    private int _upgradeInto;
    /// <summary>
    /// Modules needed for the step to UpgradeInto, compared in CanUpgrade.
    /// </summary>
    private int _upgradeModuleCount;

    /// <summary>
    /// One flag per field, raised by each property setter and never cleared by this class; Write
    /// and ToString skip fields whose flag is false. Because it is a public field, a caller can
    /// clear a flag to leave a value out of Write without changing the value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Leaves every field at its default and every flag false, so Write on a fresh instance emits
    /// only the stop marker.
    /// </summary>
    public Pilot() {
    }

    /// <summary>
    /// Setting any property, even to the value it already holds or to 0, marks it present for Write
    /// and ToString.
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

    public double Atk {
      get {
        return _atk;
      }
      set {
        __isset.atk = true;
        this._atk = value;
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

    /// <summary>
    /// Setting a string property to null still raises its flag, but Write and ToString also require
    /// a non-null value, so a null string is left out.
    /// </summary>
    public string CatchPhrase {
      get {
        return _catchPhrase;
      }
      set {
        __isset.catchPhrase = true;
        this._catchPhrase = value;
      }
    }

    public string ComboDesc {
      get {
        return _comboDesc;
      }
      set {
        __isset.comboDesc = true;
        this._comboDesc = value;
      }
    }

    public int DefaultStrategy {
      get {
        return _defaultStrategy;
      }
      set {
        __isset.defaultStrategy = true;
        this._defaultStrategy = value;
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

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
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

    public int Grade {
      get {
        return _grade;
      }
      set {
        __isset.grade = true;
        this._grade = value;
      }
    }

    public double Hp {
      get {
        return _hp;
      }
      set {
        __isset.hp = true;
        this._hp = value;
      }
    }

    /// <summary>
    /// Key of the pilot in MasterData.Pilot, and the value UpgradeFromPilot looks for in other
    /// pilots' UpgradeInto.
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

    public int OrgId {
      get {
        return _orgId;
      }
      set {
        __isset.orgId = true;
        this._orgId = value;
      }
    }

    public int RaceId {
      get {
        return _raceId;
      }
      set {
        __isset.raceId = true;
        this._raceId = value;
      }
    }

    public int ReqModule {
      get {
        return _reqModule;
      }
      set {
        __isset.reqModule = true;
        this._reqModule = value;
      }
    }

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

    /// <summary>
    /// Flag names match the lower-camel Thrift field names written by Write; as a struct's fields,
    /// all start false.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool agility;
      public bool atk;
      public bool buildModuleCount;
      public bool catchPhrase;
      public bool comboDesc;
      public bool defaultStrategy;
      public bool defense;
      public bool description;
      public bool familyId;
      public bool grade;
      public bool hp;
      public bool id;
      public bool name;
      public bool nextGradeCost;
      public bool orgId;
      public bool raceId;
      public bool reqModule;
      public bool upgradeInto;
      public bool upgradeModuleCount;
    }

    /// <summary>
    /// Looks RaceId up in MasterData.Race and returns null both when that table is absent and when
    /// no row has the key, so the two cases cannot be told apart here.
    /// </summary>
    public Race Race {
      get {
        MasterData master = Master;
        Race race;
        if (master.Race == null || !master.Race.TryGetValue(RaceId, out race))
          return null;
        return race;
      }
    }

    /// <summary>
    /// Same lookup as Race, against MasterData.Organization with OrgId.
    /// </summary>
    public Organization Organization {
      get {
        MasterData master = Master;
        Organization organization;
        if (master.Organization == null || !master.Organization.TryGetValue(OrgId, out organization))
          return null;
        return organization;
      }
    }

    /// <summary>
    /// The module the pilot is built and upgraded from (ReqModule), or null.
    /// </summary>
    public PilotModule RequiredModule {
      // ReqModule is handed over as is, including 0 when the field was never read.
      get {
        return Master.GetPilotModule(ReqModule);
      }
    }

    /// <summary>
    /// The next grade of the pilot (UpgradeInto), or null at the top grade.
    /// </summary>
    public Pilot UpgradeIntoPilot {
      get {
        // The check on 0 keeps a top-grade pilot from asking GetPilot for id 0; any other id is
        // passed through, so a missing row gives whatever GetPilot returns for it.
        return UpgradeInto == 0 ? null : Master.GetPilot(UpgradeInto);
      }
    }

    /// <summary>
    /// The previous grade of the pilot (the pilot whose UpgradeInto is this Id), or null at the
    /// first grade.
    /// </summary>
    public Pilot UpgradeFromPilot {
      get {
        // Linear scan of every pilot, so each call costs one pass over the table. If several
        // pilots name this Id in UpgradeInto, the first one met in the table's enumeration order
        // wins.
        var pilots = Master.Pilot;
        if (pilots == null)
          return null;
        foreach (Pilot pilot in pilots.Values)
          if (pilot.UpgradeInto == Id)
            return pilot;
        return null;
      }
    }

    public bool IsMaxGrade {
      get {
        // Also true when UpgradeInto was never set, since the field defaults to 0.
        return UpgradeInto == 0;
      }
    }

    /// <summary>
    /// Sum of the four boosts, used to rank pilots.
    /// </summary>
    public double TotalStrength {
      get {
        // Plain unweighted sum of the four fractions. Example: Atk 0.15, Defense 0.10, Hp 0.20 and
        // Agility 0.05 give 0.50.
        return Atk + Defense + Hp + Agility;
      }
    }

    /// <summary>
    /// Whether moduleCount modules are enough to build this pilot; a BuildModuleCount of 0 or
    /// less means it cannot be built.
    /// </summary>
    public bool CanUnlock(int moduleCount) {
      // The first test makes 0 mean not buildable. Example: BuildModuleCount 10 with 12 modules
      // gives true, with 9 gives false; BuildModuleCount 0 gives false for any count.
      return BuildModuleCount > 0 && moduleCount >= BuildModuleCount;
    }

    /// <summary>
    /// Whether moduleCount modules are enough to upgrade to the next grade.
    /// </summary>
    public bool CanUpgrade(int moduleCount) {
      // Unlike CanUnlock, an UpgradeModuleCount of 0 gets no special meaning, so any non-negative
      // count passes. Example: UpgradeInto 105, UpgradeModuleCount 20 and 19 modules give false;
      // at the top grade the result is false whatever the count.
      return !IsMaxGrade && moduleCount >= UpgradeModuleCount;
    }

    /// <summary>
    /// Whether the player can build this pilot now (false without a player).
    /// </summary>
    public bool CanGamerUnlock {
      get {
        // The player model is fetched from the shared model manager on every access, and the
        // decision itself is left to Gamer.CanUnlock, which receives this pilot.
        BridaFen.Robocon.Domain.Model.Gamer gamer = BridaFen.Common.SuperNovaModelManager.Instance.Get<BridaFen.Robocon.Domain.Model.Gamer>();
        return gamer != null && gamer.CanUnlock(this);
      }
    }

    /// <summary>
    /// The family's pilot skill in the given slot, or null.
    /// </summary>
    public PilotSkill GetSkill(int slot) {
      // Scans the whole PilotSkill table for the first row with this pilot's FamilyId and the
      // given slot, in enumeration order. ReqGrade is not consulted, so a skill is returned even
      // when this pilot's grade is below it.
      var skills = Master.PilotSkill;
      if (skills == null)
        return null;
      foreach (PilotSkill skill in skills.Values)
        if (skill.FamilyId == FamilyId && skill.Slot == slot)
          return skill;
      return null;
    }

    /// <summary>
    /// Fetched on each access rather than cached, so the members above always see the MasterData
    /// the manager holds at that moment.
    /// </summary>
    private static MasterData Master {
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
      }
    }

    /// <summary>
    /// Reads field headers until the Stop marker, dispatches on the field ID, and assigns through
    /// the setters so each field present also raises its __isset flag. A known ID arriving with
    /// another wire type is skipped, as is any unknown ID, so input with extra or retyped fields
    /// still loads. Fields absent from the input keep their previous values and flags, so reading
    /// into a reused instance can mix two rows.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop ends the struct; no ReadFieldEnd follows it.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The type check comes first: ID 1 sent as a string, say, is skipped instead of being
            // misread as an integer.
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
              CatchPhrase = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              ComboDesc = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              RaceId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              OrgId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Double) {
              Atk = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Double) {
              Defense = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Double) {
              Hp = iprot.ReadDouble();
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
              DefaultStrategy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I32) {
              ReqModule = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              BuildModuleCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              UpgradeModuleCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              NextGradeCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              UpgradeInto = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, including nested structs and lists, so the stream stays
          // aligned on the next field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes every field, whether it was read or skipped.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits set fields in ascending ID order, 1 to 19, reusing one TField header object; each ID
    /// and type written here must match its case in Read for a round trip to restore the same
    /// values.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Pilot");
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
      if (__isset.grade) {
        field.Name = "grade";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Grade);
        oprot.WriteFieldEnd();
      }
      // Strings need both a raised flag and a non-null value; the numeric fields need only the
      // flag.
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
      if (CatchPhrase != null && __isset.catchPhrase) {
        field.Name = "catchPhrase";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CatchPhrase);
        oprot.WriteFieldEnd();
      }
      if (ComboDesc != null && __isset.comboDesc) {
        field.Name = "comboDesc";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ComboDesc);
        oprot.WriteFieldEnd();
      }
      if (__isset.raceId) {
        field.Name = "raceId";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RaceId);
        oprot.WriteFieldEnd();
      }
      if (__isset.orgId) {
        field.Name = "orgId";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OrgId);
        oprot.WriteFieldEnd();
      }
      if (__isset.atk) {
        field.Name = "atk";
        field.Type = TType.Double;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Atk);
        oprot.WriteFieldEnd();
      }
      if (__isset.defense) {
        field.Name = "defense";
        field.Type = TType.Double;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Defense);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Hp);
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
      if (__isset.defaultStrategy) {
        field.Name = "defaultStrategy";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefaultStrategy);
        oprot.WriteFieldEnd();
      }
      if (__isset.reqModule) {
        field.Name = "reqModule";
        field.Type = TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReqModule);
        oprot.WriteFieldEnd();
      }
      if (__isset.buildModuleCount) {
        field.Name = "buildModuleCount";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuildModuleCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.upgradeModuleCount) {
        field.Name = "upgradeModuleCount";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UpgradeModuleCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.nextGradeCost) {
        field.Name = "nextGradeCost";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NextGradeCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.upgradeInto) {
        field.Name = "upgradeInto";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UpgradeInto);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the loop in Read; without it a reader would run on into
      // whatever data follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists set fields in alphabetical property order, not field ID order, with __first keeping a
    /// comma off the front. Example: with only Id 3 and Grade 2 set the result is "Pilot(Grade: 2,
    /// Id: 3)", and with nothing set it is "Pilot()". Doubles are formatted with the current
    /// culture.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Pilot(");
      bool __first = true;
      if (__isset.agility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Agility: ");
        __sb.Append(Agility);
      }
      if (__isset.atk) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Atk: ");
        __sb.Append(Atk);
      }
      if (__isset.buildModuleCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BuildModuleCount: ");
        __sb.Append(BuildModuleCount);
      }
      if (CatchPhrase != null && __isset.catchPhrase) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CatchPhrase: ");
        __sb.Append(CatchPhrase);
      }
      if (ComboDesc != null && __isset.comboDesc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ComboDesc: ");
        __sb.Append(ComboDesc);
      }
      if (__isset.defaultStrategy) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DefaultStrategy: ");
        __sb.Append(DefaultStrategy);
      }
      if (__isset.defense) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Defense: ");
        __sb.Append(Defense);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (__isset.familyId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FamilyId: ");
        __sb.Append(FamilyId);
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
      if (__isset.nextGradeCost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NextGradeCost: ");
        __sb.Append(NextGradeCost);
      }
      if (__isset.orgId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("OrgId: ");
        __sb.Append(OrgId);
      }
      if (__isset.raceId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RaceId: ");
        __sb.Append(RaceId);
      }
      if (__isset.reqModule) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ReqModule: ");
        __sb.Append(ReqModule);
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
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
