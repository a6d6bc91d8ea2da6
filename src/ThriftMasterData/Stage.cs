/*
 * Holds one stage row as Thrift data and adds lookups that join it to the rest of the master data.
 * Serialization follows the same flag-driven pattern as SkillPhase: setters raise flags in Isset,
 * Write emits only flagged fields in ID order, and Read assigns through the setters. Every lookup
 * member fetches the MasterData from the shared model manager on each access and searches its
 * tables by this stage's ids. A missing table or row gives null or an empty result rather than an
 * exception. Waves feeds Enemies, which feeds both EnemyRobots and GetAffinityWeights, so each of
 * those rescans the Wave table when called.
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
  /// Thrift struct for one stage (MasterData.Stage). ModeId 0 is a campaign stage, otherwise the
  /// DailyMode it belongs to; UnlockedBy lists the stages that open it; RewardId names its Reward
  /// lines. As IAffinityWeights it gives the affinity mix of its enemies.
  /// </summary>
  [Serializable]
  public class Stage : TAbstractBase, TBase, BridaFen.Robocon.Domain.Model.IAffinityWeights
  {
    /// <summary>
    /// Plain values whose presence is tracked in __isset. A ModeId that was never set reads as 0,
    /// so IsCampaign and Mode treat it exactly like an explicit 0.
    /// </summary>
    private int _clearLimit;
    private string _desc;
    private int _energyCost;
    private int _environmentId;
    private int _id;
    private string _mapIcon;
    private int _modeId;
    private string _name;
    private int _regionId;
    private bool _requiredProgress;
    private int _rewardId;
    private int _unlockLevel;
    /// <summary>
    /// The setter stores the caller's list reference, and Read replaces it with a fresh list
    /// whenever field 9 arrives.
    /// </summary>
    private List<int> _unlockedBy;
    private int _worldId;

    /// <summary>
    /// Public and mutable: clearing a flag here removes that field from Write and ToString without
    /// changing its value.
    /// </summary>
    public Isset __isset;

    public Stage() {
    }

    public int ClearLimit {
      get {
        return _clearLimit;
      }
      set {
        __isset.clearLimit = true;
        this._clearLimit = value;
      }
    }

    public string Desc {
      get {
        return _desc;
      }
      set {
        __isset.desc = true;
        this._desc = value;
      }
    }

    public int EnergyCost {
      get {
        return _energyCost;
      }
      set {
        __isset.energyCost = true;
        this._energyCost = value;
      }
    }

    public int EnvironmentId {
      get {
        return _environmentId;
      }
      set {
        __isset.environmentId = true;
        this._environmentId = value;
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

    public string MapIcon {
      get {
        return _mapIcon;
      }
      set {
        __isset.mapIcon = true;
        this._mapIcon = value;
      }
    }

    /// <summary>
    /// 0 selects the campaign case. Both Mode and IsCampaign test for it before any table lookup.
    /// </summary>
    public int ModeId {
      get {
        return _modeId;
      }
      set {
        __isset.modeId = true;
        this._modeId = value;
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

    public int RegionId {
      get {
        return _regionId;
      }
      set {
        __isset.regionId = true;
        this._regionId = value;
      }
    }

    public bool RequiredProgress {
      get {
        return _requiredProgress;
      }
      set {
        __isset.requiredProgress = true;
        this._requiredProgress = value;
      }
    }

    public int RewardId {
      get {
        return _rewardId;
      }
      set {
        __isset.rewardId = true;
        this._rewardId = value;
      }
    }

    public int UnlockLevel {
      get {
        return _unlockLevel;
      }
      set {
        __isset.unlockLevel = true;
        this._unlockLevel = value;
      }
    }

    public List<int> UnlockedBy {
      get {
        return _unlockedBy;
      }
      set {
        __isset.unlockedBy = true;
        this._unlockedBy = value;
      }
    }

    public int WorldId {
      get {
        return _worldId;
      }
      set {
        __isset.worldId = true;
        this._worldId = value;
      }
    }

    [Serializable]
    public struct Isset {
      public bool clearLimit;
      public bool desc;
      public bool energyCost;
      public bool environmentId;
      public bool id;
      public bool mapIcon;
      public bool modeId;
      public bool name;
      public bool regionId;
      public bool requiredProgress;
      public bool rewardId;
      public bool unlockLevel;
      public bool unlockedBy;
      public bool worldId;
    }

    /// <summary>
    /// Looks up RegionId in the Region table on each access. It returns null both when the table is
    /// not loaded and when the id has no row, so callers cannot tell those two cases apart.
    /// </summary>
    public Region Region {
      get {
        MasterData master = Master;
        Region region;
        if (master.Region == null || !master.Region.TryGetValue(RegionId, out region))
          return null;
        return region;
      }
    }

    /// <summary>
    /// Same lookup pattern as Region, keyed by WorldId in the World table.
    /// </summary>
    public World World {
      get {
        MasterData master = Master;
        World world;
        if (master.World == null || !master.World.TryGetValue(WorldId, out world))
          return null;
        return world;
      }
    }

    /// <summary>
    /// The daily mode (ModeId) of the stage, or null for a campaign stage.
    /// </summary>
    public DailyMode Mode {
      get {
        MasterData master = Master;
        DailyMode mode;
        // A ModeId of 0 returns null without touching the table, so a campaign stage never
        // resolves to a DailyMode, even if a row with Id 0 exists.
        if (ModeId == 0 || master.DailyMode == null || !master.DailyMode.TryGetValue(ModeId, out mode))
          return null;
        return mode;
      }
    }

    /// <summary>
    /// Key of the gamer deck the stage is played with: its region's DeckId as a string, the key
    /// campaign decks are kept under; the campaign deck's key when the region is unknown.
    /// </summary>
    public string DeckId {
      // Goes through Region, so a missing Region table or a RegionId with no row both yield the
      // campaign key. Otherwise the region's numeric DeckId is turned into a string; for example,
      // a region with DeckId 4 gives "4".
      get {
        Region region = Region;
        if (region == null)
          return BridaFen.Robocon.Domain.Model.Const.DeckTypeID[BridaFen.Robocon.Domain.Model.Const.DeckType.CAMPAIGN];
        return region.DeckId.ToString();
      }
    }

    /// <summary>
    /// Uses the same test as Mode's first check, but consults no table, so it stays cheap and works
    /// before MasterData is loaded.
    /// </summary>
    public bool IsCampaign() {
      return ModeId == 0;
    }

    /// <summary>
    /// The stage's waves in Id order.
    /// </summary>
    public Wave[] Waves {
      // Scans the whole Wave table on every access and keeps the rows whose StageId equals this
      // stage's Id. A missing table gives an empty array, never null.
      get {
        var waves = new List<Wave>();
        var table = Master.Wave;
        if (table != null) {
          foreach (Wave wave in table.Values)
            if (wave.StageId == Id)
              waves.Add(wave);
        }
        // Sorting by Id fixes the order rather than relying on the table's own enumeration order.
        // For example, matching waves 12, 10 and 11 come out as 10, 11, 12.
        waves.Sort((a, b) => a.Id.CompareTo(b.Id));
        return waves.ToArray();
      }
    }

    /// <summary>
    /// The enemies of every wave, wave by wave.
    /// </summary>
    public WaveEnemy[] Enemies {
      // Concatenates each wave's Enemies in wave Id order, so enemies of earlier waves come first.
      // It recomputes Waves, and thus rescans the Wave table, on every access.
      get {
        var enemies = new List<WaveEnemy>();
        foreach (Wave wave in Waves)
          enemies.AddRange(wave.Enemies);
        return enemies.ToArray();
      }
    }

    /// <summary>
    /// The enemies as complete robots, for the enemy detail popup.
    /// </summary>
    public BridaFen.Robocon.Domain.Model.CompleteRobot[] EnemyRobots {
      // Reads Enemies once into a local, so the array length and the loop see the same set. Result
      // index i wraps enemy i, keeping wave order.
      get {
        var enemies = Enemies;
        var robots = new BridaFen.Robocon.Domain.Model.CompleteRobot[enemies.Length];
        for (int i = 0; i < enemies.Length; i++)
          robots[i] = new BridaFen.Robocon.Domain.Model.CompleteRobot(enemies[i]);
        return robots;
      }
    }

    /// <summary>
    /// The enemies' affinity mix: row i holds the share of the stage's enemies whose robot has
    /// affinity Id i, one row per Affinity row. A stage without enemies weighs every affinity
    /// alike.
    /// </summary>
    public LightweightMatrixCSharp.Matrix GetAffinityWeights() {
      // Builds a count-by-1 column matrix, where count is the number of rows in the Affinity
      // table. Each enemy's robot AffinityId is used directly as a row index, so this expects
      // Affinity ids to run from 0 to count-1.
      var affinities = Master.Affinity;
      int count = affinities == null ? 0 : affinities.Count;
      var weights = new LightweightMatrixCSharp.Matrix(count, 1);
      // No affinities means an empty 0-by-1 matrix, returned before Enemies is computed at all.
      if (count == 0)
        return weights;
      int total = 0;
      var perAffinity = new int[count];
      foreach (WaveEnemy enemy in Enemies) {
        var robot = enemy.Master;
        // An enemy with no robot row, or with an out-of-range affinity, is left out of both its
        // row's count and the total, so it does not dilute the shares.
        if (robot == null || robot.AffinityId < 0 || robot.AffinityId >= count)
          continue;
        perAffinity[robot.AffinityId]++;
        total++;
      }
      for (int i = 0; i < count; i++)
        weights[i, 0] = total == 0 ? 1.0 / count : (double)perAffinity[i] / total;
      return weights;
    }

    /// <summary>
    /// The Reward lines of RewardId.
    /// </summary>
    public Reward[] Rewards {
      get {
        // Builds a new array from GetRewardsByID on every access, so changes callers make to the
        // returned array do not carry over to the next access.
        return Master.GetRewardsByID(RewardId).ToArray();
      }
    }

    /// <summary>
    /// Static and uncached: every lookup asks the model manager again and sees whatever MasterData
    /// it returns at that moment. Chained properties repeat the fetch, for example Enemies calling
    /// Waves and DeckId calling Region.
    /// </summary>
    private static MasterData Master {
      get {
        return BridaFen.Common.SuperNovaModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
      }
    }

    /// <summary>
    /// Uses the same loop as SkillPhase.Read: match each field by ID and wire type, skip anything
    /// else, and stop at the Stop marker. Fields absent from the input keep their prior values and
    /// flags.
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
              WorldId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              RegionId = iprot.ReadI32();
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
              Desc = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              MapIcon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              ModeId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              UnlockLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.List) {
              {
                // Each occurrence of field 9 starts a new list, so a repeated field replaces the
                // earlier list rather than adding to it.
                UnlockedBy = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  UnlockedBy.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            // The only Bool field. A value sent with any other wire type is skipped, and
            // RequiredProgress keeps its previous state.
            if (field.Type == TType.Bool) {
              RequiredProgress = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              EnergyCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              ClearLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              EnvironmentId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              RewardId = iprot.ReadI32();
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
    /// Emits fields in ascending ID order, each only when flagged. Name, Desc, MapIcon and
    /// UnlockedBy also need a non-null value, so a flagged null is omitted rather than written.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Stage");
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
      if (__isset.worldId) {
        field.Name = "worldId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldId);
        oprot.WriteFieldEnd();
      }
      if (__isset.regionId) {
        field.Name = "regionId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RegionId);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Desc != null && __isset.desc) {
        field.Name = "desc";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Desc);
        oprot.WriteFieldEnd();
      }
      if (MapIcon != null && __isset.mapIcon) {
        field.Name = "mapIcon";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MapIcon);
        oprot.WriteFieldEnd();
      }
      if (__isset.modeId) {
        field.Name = "modeId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ModeId);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockLevel) {
        field.Name = "unlockLevel";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockLevel);
        oprot.WriteFieldEnd();
      }
      if (UnlockedBy != null && __isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The header's count tells Read how many I32 unlock ids follow.
          oprot.WriteListBegin(new TList(TType.I32, UnlockedBy.Count));
          foreach (int _iter3 in UnlockedBy)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.requiredProgress) {
        field.Name = "requiredProgress";
        field.Type = TType.Bool;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(RequiredProgress);
        oprot.WriteFieldEnd();
      }
      if (__isset.energyCost) {
        field.Name = "energyCost";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnergyCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.clearLimit) {
        field.Name = "clearLimit";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ClearLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.environmentId) {
        field.Name = "environmentId";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnvironmentId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      // Terminates the struct for Read's loop on the receiving side, and must precede
      // WriteStructEnd.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists flagged fields in alphabetical property order, not ID order, with __first keeping the
    /// separator off the first pair. For example, with only Id 5 and ModeId 0 set the result is
    /// Stage(Id: 5, ModeId: 0).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Stage(");
      bool __first = true;
      if (__isset.clearLimit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ClearLimit: ");
        __sb.Append(ClearLimit);
      }
      if (Desc != null && __isset.desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc: ");
        __sb.Append(Desc);
      }
      if (__isset.energyCost) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnergyCost: ");
        __sb.Append(EnergyCost);
      }
      if (__isset.environmentId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnvironmentId: ");
        __sb.Append(EnvironmentId);
      }
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (MapIcon != null && __isset.mapIcon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MapIcon: ");
        __sb.Append(MapIcon);
      }
      if (__isset.modeId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ModeId: ");
        __sb.Append(ModeId);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (__isset.regionId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RegionId: ");
        __sb.Append(RegionId);
      }
      if (__isset.requiredProgress) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RequiredProgress: ");
        // StringBuilder appends a bool as True or False.
        __sb.Append(RequiredProgress);
      }
      if (__isset.rewardId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RewardId: ");
        __sb.Append(RewardId);
      }
      if (__isset.unlockLevel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockLevel: ");
        __sb.Append(UnlockLevel);
      }
      if (UnlockedBy != null && __isset.unlockedBy) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnlockedBy: ");
        __sb.Append(UnlockedBy);
      }
      if (__isset.worldId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WorldId: ");
        __sb.Append(WorldId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
