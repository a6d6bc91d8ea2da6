/*
 * Holds one master-data snapshot as a set of tables. Each table is a property over a private
 * backing field and is paired with a boolean in the nested Isset struct. Every setter raises its
 * table's flag in __isset and then stores the given collection, so a flag means the table was
 * assigned at least once, not that it holds rows or is non-null. Getters return the field as
 * stored and never consult the flags, and no code here lowers a flag again. Keyed tables are
 * dictionaries, mostly keyed by int, three by long and one by string; the rest are lists.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftMasterData
{
  /// <summary>
  /// マスタデータ
  /// </summary>
  public partial class MasterData : TAbstractBase, TBase {

    /// <summary>
    /// Passing null here still raises the news flag, because no setter checks its value; a null
    /// table and a never-assigned one therefore differ only in the flag.
    /// </summary>
    public Dictionary<int, News> News {
      get {
        // Returns the backing field whether or not a setter ever ran; before any assignment that
        // is whatever the field was initialized to, so callers test for null or read the flag.
        return _news;
      }
      set {
        // The flag is raised before the field is written; both are plain assignments that cannot
        // throw, so once the setter returns the flag and the field agree.
        __isset.news = true;
        // Only the reference is stored, so rows later added to or removed from the caller's
        // dictionary appear here too, and such edits leave the flag as it was.
        this._news = value;
      }
    }

    /// <summary>
    /// Inside this class the simple name Item in an expression binds to this property rather than
    /// to the Item type, so a static member of that type needs a qualified name here; the same
    /// holds for every table named after its row type.
    /// </summary>
    public Dictionary<int, Item> Item {
      get {
        return _item;
      }
      set {
        __isset.item = true;
        // Assigning replaces the whole table at once; the previous collection is no longer
        // reachable through this property, but anything still holding it keeps the old rows.
        this._item = value;
      }
    }

    /// <summary>
    /// Ids are unique per dictionary: filling one with Add throws ArgumentException on a repeated
    /// id, while the indexer silently keeps the last row written for it.
    /// </summary>
    public Dictionary<int, Notification> Notification {
      get {
        return _notification;
      }
      set {
        __isset.notification = true;
        this._notification = value;
      }
    }

    /// <summary>
    /// The one table keyed by string; reading an absent key through the indexer throws
    /// KeyNotFoundException, so TryGetValue is the way to probe for an optional entry.
    /// </summary>
    public Dictionary<string, KeyValue> KeyValue {
      get {
        return _keyValue;
      }
      set {
        __isset.keyValue = true;
        this._keyValue = value;
      }
    }

    /// <summary>
    /// Unkeyed tables such as this one are lists: they keep insertion order, allow duplicate rows,
    /// and finding a row means scanning them, in time linear in the row count.
    /// </summary>
    public List<FeatureUnlocks> FeatureUnlocks {
      get {
        return _featureUnlocks;
      }
      set {
        __isset.featureUnlocks = true;
        this._featureUnlocks = value;
      }
    }

    public Dictionary<int, World> World {
      get {
        return _world;
      }
      set {
        __isset.world = true;
        this._world = value;
      }
    }

    public Dictionary<int, Region> Region {
      get {
        return _region;
      }
      set {
        __isset.region = true;
        this._region = value;
      }
    }

    /// <summary>
    /// Stage, Wave and WaveEnemy are keyed by long; an int id converts to long implicitly when
    /// indexing, but a key such as 3000000000 exceeds int.MaxValue (2147483647) and becomes
    /// -1294967296 under an unchecked cast back to int.
    /// </summary>
    public Dictionary<long, Stage> Stage {
      get {
        return _stage;
      }
      set {
        __isset.stage = true;
        this._stage = value;
      }
    }

    public Dictionary<long, Wave> Wave {
      get {
        return _wave;
      }
      set {
        __isset.wave = true;
        this._wave = value;
      }
    }

    /// <summary>
    /// Its flag is declared much later in Isset, after storeBucketItem, so flag positions there do
    /// not follow the order of these properties.
    /// </summary>
    public Dictionary<long, WaveEnemy> WaveEnemy {
      get {
        return _waveEnemy;
      }
      set {
        __isset.waveEnemy = true;
        this._waveEnemy = value;
      }
    }

    public Dictionary<int, CutinText> CutinText {
      get {
        return _cutinText;
      }
      set {
        __isset.cutinText = true;
        this._cutinText = value;
      }
    }

    /// <summary>
    /// Rows of this list are read by position or by scanning; an index outside 0 to Count - 1
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public List<Reward> Reward {
      get {
        return _reward;
      }
      set {
        __isset.reward = true;
        this._reward = value;
      }
    }

    public List<DailyBonusCampaign> DailyBonusCampaign {
      get {
        return _dailyBonusCampaign;
      }
      set {
        __isset.dailyBonusCampaign = true;
        this._dailyBonusCampaign = value;
      }
    }

    public List<DailyBonusReward> DailyBonusReward {
      get {
        return _dailyBonusReward;
      }
      set {
        __isset.dailyBonusReward = true;
        this._dailyBonusReward = value;
      }
    }

    /// <summary>
    /// Assigning an empty dictionary still raises the flag, which is a different state from leaving
    /// the table unassigned even though both yield no rows.
    /// </summary>
    public Dictionary<int, PlayerData> PlayerData {
      get {
        return _playerData;
      }
      set {
        __isset.playerData = true;
        this._playerData = value;
      }
    }

    public Dictionary<int, Skill> Skill {
      get {
        return _skill;
      }
      set {
        __isset.skill = true;
        this._skill = value;
      }
    }

    public Dictionary<int, Robot> Robot {
      get {
        return _robot;
      }
      set {
        __isset.robot = true;
        this._robot = value;
      }
    }

    public Dictionary<int, RobotModule> RobotModule {
      get {
        return _robotModule;
      }
      set {
        __isset.robotModule = true;
        this._robotModule = value;
      }
    }

    public Dictionary<int, AIChip> AIChip {
      get {
        return _aIChip;
      }
      set {
        __isset.aIChip = true;
        this._aIChip = value;
      }
    }

    public Dictionary<int, LoadingTips> LoadingTips {
      get {
        return _loadingTips;
      }
      set {
        __isset.loadingTips = true;
        this._loadingTips = value;
      }
    }

    public List<Banner> Banner {
      get {
        return _banner;
      }
      set {
        __isset.banner = true;
        this._banner = value;
      }
    }

    /// <summary>
    /// The gacha tables are independent properties with separate flags; assigning one never sets,
    /// clears or checks the others, so keeping them consistent with each other is up to the caller.
    /// </summary>
    public Dictionary<int, Gacha> Gacha {
      get {
        return _gacha;
      }
      set {
        __isset.gacha = true;
        this._gacha = value;
      }
    }

    public List<GachaOffer> GachaOffer {
      get {
        return _gachaOffer;
      }
      set {
        __isset.gachaOffer = true;
        this._gachaOffer = value;
      }
    }

    public List<GachaBucket> GachaBucket {
      get {
        return _gachaBucket;
      }
      set {
        __isset.gachaBucket = true;
        this._gachaBucket = value;
      }
    }

    public Dictionary<int, GachaWeight> GachaWeight {
      get {
        return _gachaWeight;
      }
      set {
        __isset.gachaWeight = true;
        this._gachaWeight = value;
      }
    }

    public Dictionary<int, EpRewards> EpRewards {
      get {
        return _epRewards;
      }
      set {
        __isset.epRewards = true;
        this._epRewards = value;
      }
    }

    public Dictionary<int, LeaderboardRewards> LeaderboardRewards {
      get {
        return _leaderboardRewards;
      }
      set {
        __isset.leaderboardRewards = true;
        this._leaderboardRewards = value;
      }
    }

    public Dictionary<int, Event> Event {
      get {
        return _event;
      }
      set {
        // __isset.@event names the flag declared as @event below; without the @ the lowercase
        // event would parse as the keyword and the statement would not compile.
        __isset.@event = true;
        this._event = value;
      }
    }

    public Dictionary<int, EventDetail> EventDetail {
      get {
        return _eventDetail;
      }
      set {
        __isset.eventDetail = true;
        this._eventDetail = value;
      }
    }

    public List<Achievement> Achievement {
      get {
        return _achievement;
      }
      set {
        __isset.achievement = true;
        this._achievement = value;
      }
    }

    public List<PlayerLevel> PlayerLevel {
      get {
        return _playerLevel;
      }
      set {
        __isset.playerLevel = true;
        this._playerLevel = value;
      }
    }

    public List<RobotLevel> RobotLevel {
      get {
        return _robotLevel;
      }
      set {
        __isset.robotLevel = true;
        this._robotLevel = value;
      }
    }

    public List<SkillLevel> SkillLevel {
      get {
        return _skillLevel;
      }
      set {
        __isset.skillLevel = true;
        this._skillLevel = value;
      }
    }

    public Dictionary<int, CoreModule> CoreModule {
      get {
        return _coreModule;
      }
      set {
        __isset.coreModule = true;
        this._coreModule = value;
      }
    }

    public List<CoreModuleAssignment> CoreModuleAssignment {
      get {
        return _coreModuleAssignment;
      }
      set {
        __isset.coreModuleAssignment = true;
        this._coreModuleAssignment = value;
      }
    }

    public List<TimeCost> TimeCost {
      get {
        return _timeCost;
      }
      set {
        __isset.timeCost = true;
        this._timeCost = value;
      }
    }

    public Dictionary<int, StoreBanner> StoreBanner {
      get {
        return _storeBanner;
      }
      set {
        __isset.storeBanner = true;
        this._storeBanner = value;
      }
    }

    public Dictionary<int, Store> Store {
      get {
        return _store;
      }
      set {
        __isset.store = true;
        this._store = value;
      }
    }

    public Dictionary<int, StoreBucket> StoreBucket {
      get {
        return _storeBucket;
      }
      set {
        __isset.storeBucket = true;
        this._storeBucket = value;
      }
    }

    public List<StoreBucketItem> StoreBucketItem {
      get {
        return _storeBucketItem;
      }
      set {
        __isset.storeBucketItem = true;
        this._storeBucketItem = value;
      }
    }

    public List<VIPLevel> VIPLevel {
      get {
        return _vIPLevel;
      }
      set {
        __isset.vIPLevel = true;
        this._vIPLevel = value;
      }
    }

    public Dictionary<int, CutinCharacter> CutinCharacter {
      get {
        return _cutinCharacter;
      }
      set {
        __isset.cutinCharacter = true;
        this._cutinCharacter = value;
      }
    }

    public Dictionary<int, Emotion> Emotion {
      get {
        return _emotion;
      }
      set {
        __isset.emotion = true;
        this._emotion = value;
      }
    }

    public Dictionary<int, Faction> Faction {
      get {
        return _faction;
      }
      set {
        __isset.faction = true;
        this._faction = value;
      }
    }

    public Dictionary<int, StageSecretStore> StageSecretStore {
      get {
        return _stageSecretStore;
      }
      set {
        __isset.stageSecretStore = true;
        this._stageSecretStore = value;
      }
    }

    public List<CostPattern> CostPattern {
      get {
        return _costPattern;
      }
      set {
        __isset.costPattern = true;
        this._costPattern = value;
      }
    }

    public Dictionary<int, CoreVersion> CoreVersion {
      get {
        return _coreVersion;
      }
      set {
        __isset.coreVersion = true;
        this._coreVersion = value;
      }
    }

    public Dictionary<int, RobotGrade> RobotGrade {
      get {
        return _robotGrade;
      }
      set {
        __isset.robotGrade = true;
        this._robotGrade = value;
      }
    }

    public Dictionary<int, CoreSubmodule> CoreSubmodule {
      get {
        return _coreSubmodule;
      }
      set {
        __isset.coreSubmodule = true;
        this._coreSubmodule = value;
      }
    }

    public Dictionary<int, Manufacturer> Manufacturer {
      get {
        return _manufacturer;
      }
      set {
        __isset.manufacturer = true;
        this._manufacturer = value;
      }
    }

    public Dictionary<int, RobotClass> RobotClass {
      get {
        return _robotClass;
      }
      set {
        __isset.robotClass = true;
        this._robotClass = value;
      }
    }

    public Dictionary<int, ASCStoreItem> ASCStoreItem {
      get {
        return _aSCStoreItem;
      }
      set {
        __isset.aSCStoreItem = true;
        this._aSCStoreItem = value;
      }
    }

    public Dictionary<int, AIChipModule> AIChipModule {
      get {
        return _aIChipModule;
      }
      set {
        __isset.aIChipModule = true;
        this._aIChipModule = value;
      }
    }

    public Dictionary<int, CashStoreItem> CashStoreItem {
      get {
        return _cashStoreItem;
      }
      set {
        __isset.cashStoreItem = true;
        this._cashStoreItem = value;
      }
    }

    public Dictionary<int, ASC> ASC {
      get {
        return _aSC;
      }
      set {
        __isset.aSC = true;
        this._aSC = value;
      }
    }

    public Dictionary<int, SkillEffect> SkillEffect {
      get {
        return _skillEffect;
      }
      set {
        __isset.skillEffect = true;
        this._skillEffect = value;
      }
    }

    public Dictionary<int, FreeCampaignEnergy> FreeCampaignEnergy {
      get {
        return _freeCampaignEnergy;
      }
      set {
        __isset.freeCampaignEnergy = true;
        this._freeCampaignEnergy = value;
      }
    }

    public Dictionary<int, ArenaLeague> ArenaLeague {
      get {
        return _arenaLeague;
      }
      set {
        __isset.arenaLeague = true;
        this._arenaLeague = value;
      }
    }

    public List<ArenaMatchmaking> ArenaMatchmaking {
      get {
        return _arenaMatchmaking;
      }
      set {
        __isset.arenaMatchmaking = true;
        this._arenaMatchmaking = value;
      }
    }

    public List<ArenaBattleRewards> ArenaBattleRewards {
      get {
        return _arenaBattleRewards;
      }
      set {
        __isset.arenaBattleRewards = true;
        this._arenaBattleRewards = value;
      }
    }

    /// <summary>
    /// This table is keyed by id, while the three tutorial tables after it are lists, so any lookup
    /// into them is a scan.
    /// </summary>
    public Dictionary<int, TutorialStep> TutorialStep {
      get {
        return _tutorialStep;
      }
      set {
        __isset.tutorialStep = true;
        this._tutorialStep = value;
      }
    }

    public List<TutorialCondition> TutorialCondition {
      get {
        return _tutorialCondition;
      }
      set {
        __isset.tutorialCondition = true;
        this._tutorialCondition = value;
      }
    }

    public List<TutorialAction> TutorialAction {
      get {
        return _tutorialAction;
      }
      set {
        __isset.tutorialAction = true;
        this._tutorialAction = value;
      }
    }

    public List<TutorialSequence> TutorialSequence {
      get {
        return _tutorialSequence;
      }
      set {
        __isset.tutorialSequence = true;
        this._tutorialSequence = value;
      }
    }

    public Dictionary<int, Battlefield> Battlefield {
      get {
        return _battlefield;
      }
      set {
        __isset.battlefield = true;
        this._battlefield = value;
      }
    }

    /// <summary>
    /// Inside this class the simple name Environment in an expression binds to this property, not
    /// to System.Environment imported by using System, so members such as Environment.NewLine need
    /// the full System.Environment name here.
    /// </summary>
    public Dictionary<int, Environment> Environment {
      get {
        return _environment;
      }
      set {
        __isset.environment = true;
        this._environment = value;
      }
    }

    public Dictionary<int, DailyMode> DailyMode {
      get {
        return _dailyMode;
      }
      set {
        __isset.dailyMode = true;
        this._dailyMode = value;
      }
    }

    public Dictionary<int, DeckLimit> DeckLimit {
      get {
        return _deckLimit;
      }
      set {
        __isset.deckLimit = true;
        this._deckLimit = value;
      }
    }

    public Dictionary<int, SurvivalRegion> SurvivalRegion {
      get {
        return _survivalRegion;
      }
      set {
        __isset.survivalRegion = true;
        this._survivalRegion = value;
      }
    }

    /// <summary>
    /// Keyed by int, unlike Stage which is keyed by long, so an id taken from Stage may not fit
    /// this table's key type without a narrowing cast.
    /// </summary>
    public Dictionary<int, SurvivalStage> SurvivalStage {
      get {
        return _survivalStage;
      }
      set {
        __isset.survivalStage = true;
        this._survivalStage = value;
      }
    }

    public Dictionary<int, Pilot> Pilot {
      get {
        return _pilot;
      }
      set {
        __isset.pilot = true;
        this._pilot = value;
      }
    }

    public Dictionary<int, PilotModule> PilotModule {
      get {
        return _pilotModule;
      }
      set {
        __isset.pilotModule = true;
        this._pilotModule = value;
      }
    }

    public Dictionary<int, Organization> Organization {
      get {
        return _organization;
      }
      set {
        __isset.organization = true;
        this._organization = value;
      }
    }

    public Dictionary<int, Race> Race {
      get {
        return _race;
      }
      set {
        __isset.race = true;
        this._race = value;
      }
    }

    public Dictionary<int, ComboBoost> ComboBoost {
      get {
        return _comboBoost;
      }
      set {
        __isset.comboBoost = true;
        this._comboBoost = value;
      }
    }

    public List<Affinity> Affinity {
      get {
        return _affinity;
      }
      set {
        __isset.affinity = true;
        this._affinity = value;
      }
    }

    public Dictionary<int, PilotGrade> PilotGrade {
      get {
        return _pilotGrade;
      }
      set {
        __isset.pilotGrade = true;
        this._pilotGrade = value;
      }
    }

    public Dictionary<int, RobotSkill> RobotSkill {
      get {
        return _robotSkill;
      }
      set {
        __isset.robotSkill = true;
        this._robotSkill = value;
      }
    }

    public Dictionary<int, PilotSkill> PilotSkill {
      get {
        return _pilotSkill;
      }
      set {
        __isset.pilotSkill = true;
        this._pilotSkill = value;
      }
    }

    public Dictionary<int, GridPattern> GridPattern {
      get {
        return _gridPattern;
      }
      set {
        __isset.gridPattern = true;
        this._gridPattern = value;
      }
    }

    public Dictionary<int, Strategy> Strategy {
      get {
        return _strategy;
      }
      set {
        __isset.strategy = true;
        this._strategy = value;
      }
    }

    public List<ProductGoTo> ProductGoTo {
      get {
        return _productGoTo;
      }
      set {
        __isset.productGoTo = true;
        this._productGoTo = value;
      }
    }

    /// <summary>
    /// One flag for each field, in field id order: set by the property setters above and read by
    /// Write. Nothing sets the version flag, since Version is always written.
    /// </summary>
    [Serializable]
    public struct Isset {
      /// <summary>
      /// Isset is a value type, so default(Isset) has all flags false, and [Serializable] lets its
      /// flags travel with binary-serialized copies of the struct.
      /// </summary>
      public bool version;
      /// <summary>
      /// The flags are public fields, so code can set or clear one without calling a setter; a copy
      /// of the struct held in another variable is independent, and changes to it do not reach the
      /// object.
      /// </summary>
      public bool news;
      public bool item;
      public bool notification;
      public bool keyValue;
      public bool featureUnlocks;
      public bool world;
      public bool region;
      public bool stage;
      public bool wave;
      public bool cutinText;
      public bool reward;
      public bool dailyBonusCampaign;
      public bool dailyBonusReward;
      /// <summary>
      /// Declared after dailyBonusReward rather than beside gachaOffer, so this struct's member
      /// order differs from that of the properties above.
      /// </summary>
      public bool gachaBucket;
      public bool playerData;
      public bool skill;
      public bool robot;
      public bool robotModule;
      public bool aIChip;
      public bool loadingTips;
      public bool banner;
      public bool gacha;
      public bool gachaOffer;
      public bool gachaWeight;
      public bool epRewards;
      public bool leaderboardRewards;
      /// <summary>
      /// The @ is only an escape in source; reflection and serializers see this field's name as
      /// event.
      /// </summary>
      public bool @event;
      public bool eventDetail;
      public bool achievement;
      public bool playerLevel;
      public bool robotLevel;
      public bool skillLevel;
      public bool coreModule;
      public bool coreModuleAssignment;
      public bool timeCost;
      public bool storeBanner;
      public bool store;
      public bool storeBucket;
      public bool storeBucketItem;
      /// <summary>
      /// Like gachaBucket, this flag sits away from its property's position, so a flag is matched
      /// to its property by name, not by position.
      /// </summary>
      public bool waveEnemy;
      public bool vIPLevel;
      public bool cutinCharacter;
      public bool emotion;
      public bool faction;
      public bool stageSecretStore;
      public bool costPattern;
      public bool coreVersion;
      public bool robotGrade;
      public bool coreSubmodule;
      public bool manufacturer;
      public bool robotClass;
      public bool aSCStoreItem;
      public bool aIChipModule;
      public bool cashStoreItem;
      public bool aSC;
      public bool skillEffect;
      public bool freeCampaignEnergy;
      public bool arenaLeague;
      public bool arenaMatchmaking;
      public bool arenaBattleRewards;
      public bool tutorialStep;
      public bool tutorialCondition;
      public bool tutorialAction;
      public bool tutorialSequence;
      public bool battlefield;
      public bool environment;
      public bool dailyMode;
      public bool deckLimit;
      public bool survivalRegion;
      public bool survivalStage;
      public bool pilot;
      public bool pilotModule;
      public bool organization;
      public bool race;
      public bool comboBoost;
      public bool affinity;
      public bool pilotGrade;
      public bool robotSkill;
      public bool pilotSkill;
      public bool gridPattern;
      public bool strategy;
      /// <summary>
      /// Each setter names its own flag here, so a table added to the class needs a property, a
      /// backing field and a flag in this struct together, or the setter will not compile.
      /// </summary>
      public bool productGoTo;
    }
  }
}
