/*
 * Holds one player's profile as read from JSON, where each property maps to a lowercase server
 * key, and answers questions about it: balances, levels, unlocks, upgrades, crafting, missions,
 * stores and news. Most answers combine these fields with shared models fetched from
 * SuperNovaModelManager, mainly MasterData for static rules and GamerProgressDaily or
 * ArenaRegistration for per-day and event state. CalculateAutoDeck builds three candidate decks
 * from affinity matrices and keeps them in private fields; the deck properties read them, and
 * ResetAutoDeck clears them. Seen lists and store view times are saved to Unity PlayerPrefs as
 * JSON. Subscribers are notified through RaiseEvent when MarkAsSeen or SetDeck change state.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using BridaFen.Supernova.Client;

using System.Collections;
using System.Collections.Generic;
using ThriftMasterData;
using LightweightMatrixCSharp;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.Reflection;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Methods read these fields directly and most don't null-check the dictionaries or arrays, so
    /// a deserialized profile is expected to carry every collection the caller touches.
    /// </summary>
    public class Gamer
    {
        /// <summary>
        /// The server key is "_id", not "id".
        /// </summary>
        [JsonProperty("_id")]
        public long Id { get; set; }

        [JsonProperty("gamerTag")]
        public string GamerTag { get; set; }

        [JsonProperty("nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// IsTutorialStepComplete copies this array into a set on first use only, so it reflects
        /// the array as it was at that first call.
        /// </summary>
        [JsonProperty("tutorial")]
        public int[] TutorialStepsCompleted { get; set; }

        /// <summary>
        /// Keyed by SKU; IsSKUAvailable reads Repeat from an entry, and IsSKUPurchasable reads
        /// BonusCard and EndAt across all entries.
        /// </summary>
        [JsonProperty("ascPurchaseHistory")]
        public Dictionary<string, GamerASCPurchaseHistory> GamerASCPurchaseHistory { get; set; }

        [JsonProperty("highestStage")]
        public Dictionary<String, int> HighestStage { get; set; }

        [JsonProperty("stageId")]
        public int StageId { get; set; }

        /// <summary>
        /// Xp is the source for CurrentLevel and CurrentPlayerLevel, and the Stats getter copies it
        /// into the stats object on every read.
        /// </summary>
        [JsonProperty("xp")]
        public long Xp { get; set; }

        /// <summary>
        /// Ids of news items already read; IsNewsUnread treats any id not found here as unread.
        /// </summary>
        [JsonProperty("news")]
        public int[] News { get; set; }

        [JsonProperty("badge")]
        public int[] Badge { get; set; }

        /// <summary>
        /// The getter writes VipPoints and Xp into the stored stats object on every read, so those
        /// two fields on the returned object always match the top-level values. When no stats
        /// object has been set, it returns null without writing anything.
        /// </summary>
        [JsonProperty("stats")]
        public GamerStats Stats {
            get {
                if (statsInternal == null) {
                    return null;
                }
                statsInternal.GivenVIPPoints = VipPoints;
                statsInternal.Xp = Xp;
                return statsInternal;
            }
            set {
                statsInternal = value;
            }
        }
        /// <summary>
        /// Backing field for Stats; the setter stores the given object as is.
        /// </summary>
        GamerStats statsInternal;

        /// <summary>
        /// Keyed by item id as a string; ItemBalance returns the Quantity of an entry, or 0 when
        /// the key is missing or the entry is null.
        /// </summary>
        [JsonProperty("items")]
        public Dictionary<string, GamerItem> Items { get; set; }

        /// <summary>
        /// Keyed by robot family id: GamerRobotForFamilyId and GetDeckTotalStrength look entries up
        /// by family id, while GetGamerRobots re-keys them by RobotBodyId.
        /// </summary>
        [JsonProperty("robots")]
        public Dictionary<int, GamerRobot> RobotBodys { get; set; }

        /// <summary>
        /// Keyed by pilot family id, as GetGamerPilotByFamilyId shows; GetGamerPilots re-keys the
        /// values by PilotId.
        /// </summary>
        [JsonProperty("pilots")]
        public Dictionary<int, GamerPilot> Pilots { get; set; }

        [JsonProperty("dailyBonuses")]
        public Dictionary<string, DailyBonus> DailyBonuses { get; set; }

        [JsonProperty("createdAt")]
        public int CreatedAt { get; set; }

        /// <summary>
        /// Lifetime claimed mission ids; IsUnlocked also checks this array for a mission's
        /// UnlockedBy prerequisite.
        /// </summary>
        [JsonProperty("claimedAchievements")]
        public int[] LifetimeClaimedMissions { get; set; }

        /// <summary>
        /// Daily claimed mission ids, checked by IsUnclaimed and GetUnclaimedDailyMissonCount.
        /// </summary>
        [JsonProperty("dailyClaimedAchievements")]
        public int[] DailyClaimedMissions { get; set; }

        /// <summary>
        /// The outer key is the mission type and the inner key is the mission parameter (0 when the
        /// mission has none); the value is the progress count that GetMissionStat reads.
        /// </summary>
        [JsonProperty("achievementStats")]
        public Dictionary<int, Dictionary<int, int>> MissionLifeTimeStats { get; set; }

        /// <summary>
        /// Same shape as MissionLifeTimeStats, used for missions whose Daily flag is set.
        /// </summary>
        [JsonProperty("dailyAchievementStats")]
        public Dictionary<int, Dictionary<int, int>> MissionDailyStats { get; set; }

        /// <summary>
        /// Keyed by deck id; SetDeck writes here, while GetDeck hands back a new unsaved Deck for a
        /// missing id.
        /// </summary>
        [JsonProperty("decks")]
        public Dictionary<string, Deck> Decks { get; set; }

        /// <summary>
        /// Robot module counts keyed by module id as a string; CanUnlockRobot compares them with a
        /// robot's BuildModuleCount.
        /// </summary>
        [JsonProperty("bodyparts")]
        public Dictionary<string, int> RobotModules { get; set; }

        /// <summary>
        /// Pilot module counts by module id string, read through PilotModuleCount.
        /// </summary>
        [JsonProperty("pilotModules")]
        public Dictionary<string, int> PilotModules { get; set; }

        /// <summary>
        /// Owned core modules by id string; the crafting checks compare these counts with recipe
        /// needs.
        /// </summary>
        [JsonProperty("coremodules")]
        public Dictionary<string, int> CoreModules { get; set; }

        /// <summary>
        /// Owned core submodules by id string, checked against a recipe's Amount.
        /// </summary>
        [JsonProperty("coresubmodules")]
        public Dictionary<string, int> CoreSubModules { get; set; }

        /// <summary>
        /// Purchase counts per cost pattern, keyed by pattern id as a string; GetCurrentCostCount
        /// reads it from the Gamer registered in SuperNovaModelManager, not from this instance.
        /// </summary>
        [JsonProperty("costCount")]
        public Dictionary<string, CostCount> costCount { get; set; }

        [JsonProperty("events")]
        public Dictionary<string, GamerEvent> Events { get; set; }

        [JsonProperty("rewardClaim")]
        public Dictionary<string, int> RewardClaim { get; set; }

        /// <summary>
        /// VIP points; VIP and CurrentVipLevel are computed from this on each access, and the Stats
        /// getter copies it into GivenVIPPoints.
        /// </summary>
        [JsonProperty("vipPoints")]
        public int VipPoints { get; set; }

        /// <summary>
        /// Stores keyed by store id string; a store counts as available only when its id appears
        /// here, and HasSeenStore reads LastRefreshTime from the entry.
        /// </summary>
        [JsonProperty("stores")]
        public Dictionary<string, GamerStore> stores { get; set; }

        [JsonProperty("seed")]
        public int seed { get; set; }

        /// <summary>
        /// Owned AI chips: count by AI chip id.
        /// </summary>
        [JsonProperty("ais")]
        public Dictionary<string, int> Ais { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// Owned AI chip modules: count by module id.
        /// </summary>
        [JsonProperty("aiChipModules")]
        public Dictionary<string, int> AiChipModules { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// How many AI chips can be crafted at the same time.
        /// </summary>
        [JsonProperty("aiCraftSlots")]
        public int AiCraftSlots { get; set; }

        /// <summary>
        /// AI chips being crafted, by craft slot.
        /// </summary>
        [JsonProperty("aisInProgress")]
        public Dictionary<string, GamerAICraft> aisInprogress { get; set; } = new Dictionary<string, GamerAICraft>();
        
        /// <summary>
        /// Bit flags changed only through AddFilter and RemoveFilter.
        /// </summary>
        public Const.GenericType Filter { get; private set; }

        private const Int32 ResearchExtraTime = 10;

        /// <summary>
        /// Server time in Unix seconds, used for PlayerAge, bonus card expiry, login-time missions
        /// and store view times.
        /// </summary>
        private long ServerNow {
            get { return ServerTime.CurrentServerUnixTime; }
        }

        public bool CheckStageId {
            get;
            set;
        }

        /// <summary>
        /// Handlers receive this Gamer; RaiseEvent invokes them after MarkAsSeen and SetDeck.
        /// </summary>
        protected event Action<Gamer> _mainEvent;

        /// <summary>
        /// Reads today's clear count for one stage from the shared GamerProgressDaily, whose Stages
        /// map uses the stage id as a string. A missing stage or a count of zero or less both give
        /// 0.
        /// </summary>
        public int GetCurrentStageClears(int stageId) {
            GamerProgressDaily daily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
            GamerProgressDailyStage stage;
            daily.Stages.TryGetValue(stageId.ToString(), out stage);
            if (stage != null && stage.Count > 0) {
                return stage.Count;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Returns the stored daily state for the mode with ModeId overwritten to the requested id.
        /// When Modes is null or has no entry, a new state is made but not added to the map, so
        /// changes to it are not kept in the shared model.
        /// </summary>
        public GamerProgressDailyMode GetDailyModeState(int modeId) {
            GamerProgressDaily daily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
            Dictionary<int, GamerProgressDailyMode> modeStates = daily.Modes;

            if (modeStates == null) {
                return new GamerProgressDailyMode(modeId);
            }

            GamerProgressDailyMode mode;
            modeStates.TryGetValue(modeId, out mode);
            if (mode == null) {
                mode = new GamerProgressDailyMode(modeId);
            } else {
                mode.ModeId = modeId;
            }
            return mode;
        }
        
        /// <summary>
        /// Get the GamerSync from the shared model. 
        /// </summary>
        /// <returns></returns>
        public GamerSync GetGamerSync() {
            // When no GamerSync is registered, a new empty one is returned but not registered, so
            // later calls each get a fresh instance.
            GamerSync gamerSync = SuperNovaModelManager.Instance.Get<GamerSync>();
            if (gamerSync == null) {
                gamerSync = new GamerSync();
            }
            return gamerSync;
        }

        public int CurrentLevel {
            // Level is derived from Xp on every read; nothing is cached.
            get { return PlayerLevel.GetLevelFromXp(Xp); }
        }

        public PlayerLevel CurrentPlayerLevel {
            get { return ThriftMasterData.PlayerLevel.GetPlayerLevelFromXP(Xp); }
        }

        public int Cash {
            // Cash is the item balance under the Const.Store.Cash item id.
            get { return ItemBalance((int)Const.Store.Cash); }
        }
        
        public int Credits {
            // Credits come from the wallet service, not from Items.
            get { return LCDService.instance.WalletBalance; }
        }
        
        public int ItemBalance(int itemId) {
            return ItemBalance(itemId.ToString());
        }

        public int ItemBalance(String itemId)
        {
            // The id is compared as a string, so calls through the int overload reach this case
            // too; for id 71101 the wallet balance is returned and Items is not consulted.
            if (itemId == 71101.ToString())
            {
                return LCDService.instance.WalletBalance;
            }

            // Items itself must be non-null; only a missing key or a null entry gives 0.
            if (!this.Items.ContainsKey(itemId))
            {
                return 0;
            }

            var gamerItem = this.Items[itemId];
            if (gamerItem == null)
            {
                return 0;
            }
            return gamerItem.Quantity;
        }

        public long PlayerAge {
            // Whole days since CreatedAt, truncated by integer division: 86399 seconds gives 0 and
            // 172800 seconds gives 2.
            get { return (ServerNow - CreatedAt) / 86400; }
        }

        public GamerEvent GetGamerEvent(int eventId) {
            GamerEvent gamerEvent;
            // Returns null when the event id is not present.
            Events.TryGetValue(eventId.ToString(), out gamerEvent);
            return gamerEvent;
        }

        /// <summary>
        /// Maps a list name to the ids seen in it; loaded on first use from PlayerPrefs and written
        /// back in full by MarkAsSeen.
        /// </summary>
        Dictionary<string, List<int>> _seenList;

        /// <summary>
        /// Loads only once per instance; an empty or missing preference string gives an empty
        /// dictionary.
        /// </summary>
        void initSeenList()
        {
            if (_seenList == null)
            {
                var bytes = UnityEngine.PlayerPrefs.GetString("seen_list");
                if (!String.IsNullOrEmpty(bytes))
                {
                    _seenList = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(bytes);
                }
                else {
                    _seenList = new Dictionary<string, List<int>>();
                }
            }
        }

        /// <summary>
        /// Loads the seen lists first; a list name never written returns false.
        /// </summary>
        public bool HasSeen(int id, string list)
        {
            initSeenList();
            if (_seenList.ContainsKey(list))
            {
                if (_seenList[list].Find((seenId) => { return seenId == id; }) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// An id already seen returns early, so nothing is saved and no event fires. Otherwise the
        /// list is created on first use, the id appended, the whole dictionary written back as
        /// JSON, and subscribers notified.
        /// </summary>
        public void MarkAsSeen(int id, string list)
        {
            initSeenList ();
            if (HasSeen (id, list))
                return;

            List<int> seenList;
            if (!_seenList.ContainsKey(list)) {
                seenList = new List<int>();
                _seenList.Add (list, seenList);
            }
            _seenList [list].Add (id);
            var bytes = JsonConvert.SerializeObject (_seenList);
            UnityEngine.PlayerPrefs.SetString ("seen_list", bytes);
            RaiseEvent (this);

        }

        /// <summary>
        /// Passes both the current player level and the current VIP level to MasterData.
        /// </summary>
        public List<FeatureUnlocks> GetFeatureUnlocksByPlayerLevel() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            return md.GetAllFeatureUnlockByPlayerLevel(CurrentLevel, CurrentVipLevel);
        }

        /// <summary>
        /// Takes regions whose UnlockLevel equals the current level exactly, so only regions
        /// opening at this level count. It then drops regions whose world also unlocks at this
        /// level: at level 5, a level-5 region in a world that unlocks at 5 is removed, while one
        /// in a world that unlocks at 3 stays.
        /// </summary>
        public List<Region> GetRegionsUnlockedByCurrentLevel() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            List<Region> regions = md.Region.Values.ToList().FindAll(r => r.UnlockLevel == CurrentLevel);

            List<World> unlockedWorlds = GetWorldsUnlockedByCurrentLevel();
            foreach (World w in unlockedWorlds) {
                regions.RemoveAll(r => r.WorldId == w.Id && r.UnlockLevel == w.UnlockLevel);
            }

            return regions;
        }

        /// <summary>
        /// Exact equality, so only worlds opening at the current level are returned, not every
        /// world already open.
        /// </summary>
        public List<World> GetWorldsUnlockedByCurrentLevel() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            return md.World.Values.ToList().FindAll(w => w.UnlockLevel == CurrentLevel);
        }

        /// <summary>
        /// Same exact-level rule as worlds, applied to gachas.
        /// </summary>
        public List<Gacha> GetGachasUnlockedByCurrentLevel() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            return md.Gacha.Values.ToList().FindAll(w => w.UnlockLevel == CurrentLevel);
        }
        
        /// <summary>
        /// Stores are matched on MinPlayerLevel equal to the current level.
        /// </summary>
        public List<ThriftMasterData.Store> GetStoresUnlockedByCurrentLevel() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            return md.Store.Values.ToList().FindAll(w => w.MinPlayerLevel == CurrentLevel);
        }

        //-------------------------------------------------------------------//
        public void Subscribe(Action<Gamer> action) {
            this._mainEvent += action;
        }

        public void Unsubscribe(Action<Gamer> action) {
            this._mainEvent -= action;
        }

        /// <summary>
        /// Handlers run synchronously, in subscription order, on the caller's thread.
        /// </summary>
        protected void RaiseEvent(Gamer gamer) {
            if (this._mainEvent != null) {
                this._mainEvent(gamer);
            }
        }

        public void AddFilter(Const.GenericType filter) {
            // Sets the given bits and leaves the rest.
            this.Filter = this.Filter | filter;
        }

        public void RemoveFilter(Const.GenericType filter) {
            // Clears the given bits: Filter 0101 with filter 0100 gives 0001.
            this.Filter = (this.Filter & (~filter));
        }

        //------------------ ASC Store Section Start ---------------------------------//

        public bool IsSKUAvailable(ASCStoreItem item) {
            // A null item or a missing history gives false, so nothing is available before history
            // is loaded. An item already bought with Repeat 1 is unavailable; every other item is
            // available.
            if (item == null) {
                return false;
            }

            if (this.GamerASCPurchaseHistory == null) {
                return false;
            }

            if (this.GamerASCPurchaseHistory.ContainsKey(item.Sku)) {
                var purchaseItem = this.GamerASCPurchaseHistory[item.Sku];
                if (purchaseItem.Repeat == 1) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Items with BonusCard 0 are purchasable whenever history exists. A bonus card item is
        /// blocked while any purchased bonus card still has EndAt after the server time: an EndAt
        /// one hour ahead blocks it, and one in the past does not.
        /// </summary>
        public bool IsSKUPurchasable(ASCStoreItem item) {
            if (item == null) {
                return false;
            }

            if (this.GamerASCPurchaseHistory == null) {
                return false;
            }
            if (item.BonusCard == 0) {
                return true;
            }

            foreach (var purchaseItem in this.GamerASCPurchaseHistory.Values) {
                if (purchaseItem.BonusCard != 0 && purchaseItem.EndAt > ServerNow) {
                    return false;
                }
            }
            return true;
        }

        //------------------ Arena Section Start ---------------------------------//

        public ArenaLeague GetCurrentLeague() {
            // Null when MasterData has no current event or the player holds no league in it.
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            Event arena = md.GetCurrentEvent();

            if (arena != null) {
                return GetEventRegistration( arena.Id );
            }

            return null;
        }

        /// <summary>
        /// Looks up the registration by event id string; a missing entry or a LeagueId of 0 or less
        /// gives null, and otherwise the league comes from MasterData.
        /// </summary>
        public ArenaLeague GetEventRegistration(int eventId) {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            ArenaRegistration arenaRegistration = SuperNovaModelManager.Instance.Get<ArenaRegistration>();
            ArenaRegistrationEvent arenaRegistrationEvent;
            arenaRegistration.Events.TryGetValue( eventId.ToString(), out arenaRegistrationEvent );
            if( arenaRegistrationEvent != null && arenaRegistrationEvent.LeagueId > 0) {
                return md.ArenaLeague[ arenaRegistrationEvent.LeagueId ];
            }
            
            return null;
        }

        ////------------------ Deck Section Start ---------------------------------//

        Matrix _currentAttackCoefficients;
        /// <summary>
        /// Both coefficient fields hold the columns from the last CalculateAutoDeck and are cleared
        /// by ResetAutoDeck; when null, the getters return a default column.
        /// </summary>
        Matrix _currentDefenseCoefficients;

        /// <summary>
        /// Default is a 3×1 column of ones, so each of the three affinity rows is weighted equally
        /// until CalculateAutoDeck stores real values.
        /// </summary>
        public Matrix CurrentAttackCoefficients {
            get {
                if (_currentAttackCoefficients == null) {
                    _currentAttackCoefficients = new Matrix(3, 1);
                    _currentAttackCoefficients[0, 0] = 1;
                    _currentAttackCoefficients[1, 0] = 1;
                    _currentAttackCoefficients[2, 0] = 1;
                }
                return _currentAttackCoefficients;
            }
            // Only CalculateAutoDeck assigns this, so the property shows the coefficients behind
            // the current auto-decks.
            private set { _currentAttackCoefficients = value; }
        }

        public Matrix CurrentDefenseCoefficients {
            get {
                if (_currentDefenseCoefficients == null) {
                    _currentDefenseCoefficients = new Matrix(3, 1);
                    _currentDefenseCoefficients[0, 0] = 1;
                    _currentDefenseCoefficients[1, 0] = 1;
                    _currentDefenseCoefficients[2, 0] = 1;
                }
                return _currentDefenseCoefficients;
            }
            private set { _currentDefenseCoefficients = value; }
        }

        /// <summary>
        /// Multiplies the affinity table by the enemy weight column: row i is the sum over j of our
        /// affinity i's multiplier against j times the enemy weight of j. With row 0 = [1, 2, 0.5]
        /// and weights [0, 1, 0], row 0 of the result is 2.
        /// </summary>
        public static Matrix AttackCoefficients(IAffinityWeights enemyAffinityWeights) {
            if (enemyAffinityWeights == null) {
                throw new System.ArgumentNullException();
            }

            return GetAffinityTable() * enemyAffinityWeights.GetAffinityWeights();
        }

        /// <summary>
        /// The transpose swaps roles: row i becomes the sum over j of affinity j's multiplier
        /// against i times the enemy weight of j, that is, how hard each weighted enemy affinity
        /// hits our affinity i.
        /// </summary>
        public static Matrix DefenseCoefficients(IAffinityWeights enemyAffinityWeights) {
            if (enemyAffinityWeights == null) {
                throw new System.ArgumentNullException();
            }
            return Matrix.Transpose(GetAffinityTable()) * enemyAffinityWeights.GetAffinityWeights();  
        }
        //--------------------------------------------------------------------//
        public void CalculateAutoDeck(IAffinityWeights enemyAffinityWeights, Dictionary<int, RobotInfo> robotsStatus, DeckLimit deckLimit = null) {
            // Only the weights are required; robotsStatus may be null, and GetBotStatus then
            // reports no status for every robot.
            if (enemyAffinityWeights == null) {
                throw new System.ArgumentNullException();
            }
            
            // Stored on the instance so the Current*Coefficients properties show what the decks
            // were built from.
            Matrix attackCoefff = AttackCoefficients(enemyAffinityWeights);
            Matrix defenseCoeff = DefenseCoefficients(enemyAffinityWeights);
            this.CurrentAttackCoefficients = attackCoefff;
            this.CurrentDefenseCoefficients = defenseCoeff;

            // A null filter set lets GetGamerRobots return every owned robot.
            HashSet<Func<GamerRobot, bool>> filters = null;
            if (deckLimit != null) {
                filters = new HashSet<Func<GamerRobot, bool>> ();
                filters.Add(deckLimit.Filter);
            }
            List<GamerRobot> robotList = GetGamerRobots(filters);
            List<GamerRobot> robots = new List<GamerRobot>();
            Dictionary<int, RobotInfo> botStatusList = new Dictionary<int, RobotInfo>();
            // A robot is kept when it has no status entry or its HP is above 0. Its status,
            // possibly null, is still recorded under its RobotBodyId so the Unit built below can
            // take it.
            for(var i = 0; i < robotList.Count; ++i)
            {
                var robot = robotList[i];
                var familyId = robot.Master.FamilyId;
                var botStatus = GetBotStatus(robotsStatus, familyId);
                if (botStatus != null)
                {
                    if (botStatus.HP > 0)
                    {
                        robots.Add(robot);
                    }
                }
                else
                {
                    robots.Add(robot);
                }
                botStatusList.Add(robot.RobotBodyId, botStatus);
            }
            // Robots by Stength and pilots by their master TotalStrength, both descending, so the
            // cut below keeps the strongest of each.
            robots.Sort((GamerRobot a, GamerRobot b) => 
            {
                return b.Stength.CompareTo(a.Stength);                    
            });
            var pilots = new List<GamerPilot>(Pilots.Values);
            pilots.Sort((GamerPilot a, GamerPilot b) => {
                return b.MasterPilot.TotalStrength.CompareTo(a.MasterPilot.TotalStrength);
            });
            
            // Both lists are capped by the same "filter_robot_num" key, defaulting to 20: 35
            // robots and 8 pilots give 20 and 8, then 160 candidate units.
            int robotCount = System.Math.Min(robots.Count, KeyValue.GetIntValue("filter_robot_num", 20));
            int pilotCount = System.Math.Min(pilots.Count, KeyValue.GetIntValue("filter_robot_num", 20));
            
            robots = robots.GetRange(0, robotCount);
            pilots = pilots.GetRange(0, pilotCount);
            var unitStrengths = new List<Unit>();
            
            // Every kept robot is paired with every kept pilot; an empty pilot list means no units
            // and empty decks. The robot's AffinityId picks its row in the coefficient columns, so
            // it must be a valid row index.
            for (int i = 0; i < robots.Count; ++i) {
                var r = robots[i];
                double attEval = attackCoefff[robots[i].Master.AffinityId, 0];
                double defEval = defenseCoeff[robots[i].Master.AffinityId, 0];
                
                for (int j = 0; j < pilots.Count; ++j) {
                    Unit u = new Unit( r, pilots[j], attEval, defEval, botStatusList[r.RobotBodyId]);
                    unitStrengths.Add( u );
                }           
            }
            // Three passes share one list: sort descending by one score, greedily pick units with
            // no shared robot or pilot, then reorder the pick for deployment. Each pass re-sorts
            // the list in place, so a pass depends only on its own sort.
            unitStrengths.Sort( (Unit a, Unit b) => {
                return b.EffectiveAttack.CompareTo(a.EffectiveAttack);
            });
            this._attackAutoDeck = this.GetNonDuplicates( unitStrengths );
            this._attackAutoDeck.Sort( this.DeployCompare );
            unitStrengths.Sort((Unit a, Unit b) => {
                return b.EffectiveHp.CompareTo(a.EffectiveHp);
            });
            this._hpAutoDeck = this.GetNonDuplicates( unitStrengths );
            this._hpAutoDeck.Sort( this.DeployCompare );
            
            unitStrengths.Sort( (Unit a, Unit b) => {
                return b.TotalStrength.CompareTo(a.TotalStrength);
            });
            this._totalAutoDeck = this.GetNonDuplicates( unitStrengths );
            this._totalAutoDeck.Sort(this.DeployCompare);
        }
        
        /// <summary>
        /// Null map or unknown family gives null, which callers treat as a robot with no recorded
        /// damage.
        /// </summary>
        private static RobotInfo GetBotStatus(Dictionary<int, RobotInfo> robotsStatus, int familyId)
        {         
            if( robotsStatus != null && robotsStatus.ContainsKey(familyId) )
            {
                return robotsStatus[familyId];
            }
            return null;
        }

        /// <summary>
        /// Builds an N×N table where N is the number of affinities. The row comes from each
        /// affinity's Id, not from its position, so ids must lie in 0..N-1; the column is the index
        /// into that affinity's Mults.
        /// </summary>
        public static Matrix GetAffinityTable() {
            var md = SuperNovaModelManager.Instance.Get<MasterData>();
            Matrix mat = new Matrix(md.Affinity.Count, md.Affinity.Count);
            for (int i = 0; i < md.Affinity.Count; ++i) {
                int rowIndex = md.Affinity[i].Id;
                for (int j = 0; j < md.Affinity[i].Mults.Count; ++j) {
                    mat[rowIndex, j] = md.Affinity[i].Mults[j];
                }
            }
            return mat;
        }

        /// <summary>
        /// Walks the list in its current order and keeps a unit unless its robot body, or its pilot
        /// when both units have one, is already taken, stopping at Const.DECK_SIZE. For [(R1,P1),
        /// (R1,P2), (R2,P1), (R2,P2)] the result is (R1,P1), (R2,P2). An empty list gives an empty
        /// result.
        /// </summary>
        List<Unit> GetNonDuplicates(List<Unit> list) {
            int deckSize = System.Math.Min(list.Count, Const.DECK_SIZE);
            List<Unit> newList = new List<Unit>();
            if (list.Count <= 0) {
                return newList;
            }

            newList.Add(list[0]);
            for (int i = 1; i < list.Count && newList.Count < deckSize; ++i) {
                int index = newList.FindIndex((Unit u) => {
                    return (u.Robot.RobotBodyId == list[i].Robot.RobotBodyId) || 
                        ( (u.Pilot != null) && (list[i].Pilot != null) &&
                          (u.Pilot.PilotId == list[i].Pilot.PilotId) );
                });
                if (index == -1) {
                    newList.Add(list[i]);
                }
            }

            return newList;
        }

        /// <summary>
        /// Writes family ids rather than body ids, and pilot 0 for a unit without a pilot. Unit
        /// order is mapped to slots 0, 1, 3, 2, 4, so the third unit goes to slot 3 and the fourth
        /// to slot 2.
        /// </summary>
        Deck CopyUnitsToDeck(List<Unit> list) {
            Deck newDeck = new Deck();
            int size = System.Math.Min(list.Count, Const.DECK_SIZE);
            int[] index = { 0, 1, 3, 2, 4 };
            for (int i = 0; i < list.Count && i < size; ++i) {              
                newDeck.RobotFamilyIds[index[i]] = list[i].Robot.Master.FamilyId;
                newDeck.PilotIds[index[i]] = (list[i].Pilot == null) ? 0 : list[i].Pilot.MasterPilot.FamilyId;
            }
            return newDeck;
        }

        /// <summary>
        /// Each read builds a new Deck from the stored units; the value is null until
        /// CalculateAutoDeck runs and again after ResetAutoDeck.
        /// </summary>
        public Deck AttackAutoDeck {
            get {
                if (_attackAutoDeck == null) {
                    return null;
                }
                else {
                    return CopyUnitsToDeck(_attackAutoDeck);
                }

            }
        }

        public Deck HPAutoDeck {
            get {
                if (_hpAutoDeck == null) {
                    return null;
                }
                else {
                    return CopyUnitsToDeck(_hpAutoDeck);
                }
            }
        }

        public Deck TotalStrengthAutoDeck {
            get {
                if (_totalAutoDeck == null) {
                    return null;
                }
                else {
                    return CopyUnitsToDeck(_totalAutoDeck);
                }
            }
        }

        /// <summary>
        /// Unit lists from the last CalculateAutoDeck, already de-duplicated and in deploy order.
        /// </summary>
        List<Unit> _attackAutoDeck;
        List<Unit> _hpAutoDeck;
        List<Unit> _totalAutoDeck;

        /// <summary>
        /// Also clears both coefficient fields, so the Current*Coefficients getters go back to
        /// their column of ones.
        /// </summary>
        public void ResetAutoDeck() {
            this._attackAutoDeck = null;
            this._hpAutoDeck = null;
            this._totalAutoDeck = null;
            this._currentDefenseCoefficients = null;
            _currentAttackCoefficients = null;
        }

        /// <summary>
        /// Recomputes the coefficients the way CalculateAutoDeck does and sums Unit.TotalStrength
        /// over the deck's filled slots. A slot with family id 0 is skipped, and so is a robot
        /// whose status shows HP of 0 or less.
        /// </summary>
        public static double GetDeckTotalStrength(Deck ourDeck, IAffinityWeights enemyAffinityWeights, Dictionary<int, RobotInfo> robotsStatus) {
            var weights = enemyAffinityWeights.GetAffinityWeights();
            var affinityTable = GetAffinityTable();
            var attackWeights = affinityTable * weights;
            var defenseWeights = Matrix.Transpose(affinityTable) * weights;
            
            double deckStrength = 0.0;
            for (int i = 0; i < ourDeck.RobotFamilyIds.Length; ++i) {
                if (ourDeck.RobotFamilyIds[i] == 0) {
                    continue;
                }
                // Robots and pilots come from the Gamer registered in SuperNovaModelManager, so
                // this static method never touches a particular instance. The robot's family must
                // be owned, since the dictionary indexer is used; an unowned pilot family gives a
                // null pilot.
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                GamerRobot robot = gamer.RobotBodys[ourDeck.RobotFamilyIds[i]];
                GamerPilot pilot = gamer.GetGamerPilotByFamilyId(ourDeck.PilotIds[i]);

                double attEval = attackWeights[robot.Master.AffinityId, 0];
                double defEval = defenseWeights[robot.Master.AffinityId, 0];

                var familyId = robot.Master.FamilyId;
                var botStatus = GetBotStatus(robotsStatus, familyId);
                if (botStatus != null && botStatus.HP <= 0)
                {
                    continue;
                }
                
                Unit u = new Unit( robot, pilot, attEval, defEval, botStatus);
                deckStrength += u.TotalStrength;
            }
            return deckStrength;
        }

        /// <summary>
        /// Null units sort first. Otherwise lower Mobility comes first, and equal Mobility falls
        /// back to higher TotalStrength first: mobility 2 precedes 3, and at equal mobility
        /// strength 900 precedes 700.
        /// </summary>
        private int DeployCompare(Unit a, Unit b) {
            if (a == null && b == null) {
                return 0;
            }
            else if (a == null) {
                return -1;
            }
            else if (b == null) {
                return 1;
            }
            else {
                int compared;
                compared = a.Mobility.CompareTo( b.Mobility );
                if( compared == 0 ) {
                    return b.TotalStrength.CompareTo( a.TotalStrength );
                } 
                return compared;
            }
        }

        ////------------------ Core Module Crafting------------------------------//
        
        int GetCoreModuleCount(int coreModuleId) {
            // A module id that was never owned gives 0.
            if (CoreModules.ContainsKey(coreModuleId.ToString())) {
                return CoreModules[coreModuleId.ToString()];
            }
            else {
                return 0;
            }
        }
        
        /// <summary>
        /// Starts each check with an empty claim map, so module copies reserved in one check don't
        /// carry over to the next.
        /// </summary>
        public bool HasMaterialsToCraft(CoreModule coremodule) {
            Dictionary<int, int> claimedModules = new Dictionary<int, int>();
            return HasMaterialsInternal(coremodule, ref claimedModules);
        }
        
        /// <summary>
        /// Walks a recipe tree. claimedModules counts owned copies already reserved in this check,
        /// so one owned module can't satisfy two needs, and key 0 totals the Cost added along the
        /// way. A non-craftable module needs an unreserved owned copy. A craftable one needs enough
        /// submodules, then each source is either reserved from stock or, when none is left,
        /// checked recursively through its own recipe.
        /// </summary>
        private bool HasMaterialsInternal(CoreModule coremodule, ref Dictionary<int, int> claimedModules) {
            if (coremodule == null) {
                return false;
            }

            List<int> sourceModules = coremodule.SourceCoreModules;
            int sourceSubModule = coremodule.SourceCoreSubmodule;
            int sourceSubModuleCount = coremodule.Amount;
            
            // Key 0 is created up front so the cost additions below can use the indexer.
            if (!claimedModules.ContainsKey(0)) {
                claimedModules.Add(0, 0);
            }

            if (coremodule.IsCraftable) {
                // Submodules are compared with the owned count but not reserved, so two branches
                // needing the same submodule each see the full stock.
                if (sourceSubModule != 0) {
                    String subModuleKey = sourceSubModule.ToString();
                    if (CoreSubModules.ContainsKey(subModuleKey)) {
                        if (CoreSubModules[subModuleKey] < sourceSubModuleCount) {
                            //not sufficient submodule... 
                            return false;
                        }
                    }
                    else {
                        //no submodule at all... 
                        return false;
                    }
                }

                if (sourceModules != null && sourceModules.Count > 0) {
                    // Recipe [A, A] with one A owned: the first A is reserved (claim 1), the
                    // second finds 1 - 1 = 0 left and falls through to crafting A from its own
                    // recipe.
                    foreach (int moduleId in sourceModules) {
                        int womModuleCount = GetCoreModuleCount(moduleId);
                        if (!claimedModules.ContainsKey(moduleId)) {
                            if (womModuleCount > 0) {
                                claimedModules.Add(moduleId, 1);
                                continue;
                            }
                        }
                        else { 
                            if (womModuleCount - claimedModules[moduleId] > 0) {
                                claimedModules[moduleId] = claimedModules[moduleId] + 1;
                                continue;
                            }
                        }
                        MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                        CoreModule inherit = md.CoreModule[moduleId];
                        // The cost tally is increased before the recursion, even when the
                        // recursion then fails.
                        claimedModules[0] = (claimedModules[0] + coremodule.Cost);
                        if (!HasMaterialsInternal(inherit, ref claimedModules)) {
                            return false;
                        }
                    }
                }
                else {
                    // A craftable recipe with no source modules only adds its Cost to the tally.
                    claimedModules[0] = (claimedModules[0] + coremodule.Cost);
                }
            }
            else {
                // A non-craftable module can only come from stock: the first claim needs at least
                // one owned copy, and each later claim needs one more.
                int coremoduleCount = GetCoreModuleCount(coremodule.Id);
                if (!claimedModules.ContainsKey(coremodule.Id)) {
                    if (coremoduleCount > 0) {
                        claimedModules.Add(coremodule.Id, 1);
                        return true;
                    }
                    else {
                        return false;
                    }
                }

                if ((coremoduleCount - claimedModules[coremodule.Id]) > 0) {
                    claimedModules[coremodule.Id] = claimedModules[coremodule.Id] + 1;
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks one crafting level for qty crafts, with no recursion into sources. An unknown
        /// module id gives false, and the module comes from MasterData.instance rather than the
        /// model manager.
        /// </summary>
        public bool CanCraftCoreModule(int moduleId, int qty = 1) {
            MasterData md = MasterData.instance;
            CoreModule coreModule;
            md.CoreModule.TryGetValue(moduleId, out coreModule);

            if (coreModule != null) {
                // Cash must cover Cost times qty: Cost 100 with qty 3 needs 300.
                if (this.Cash < coreModule.Cost * qty) {
                    //not sufficient cash 
                    return false;
                }

                List<int> sourceModules = coreModule.SourceCoreModules;

                // Neither a source list nor a set submodule field means the module has no recipe.
                if (sourceModules == null && !coreModule.__isset.sourceCoreSubmodule) {
                    //Primary Module... shouldn't be able to craft it.
                    return false;
                }

                // A source listed more than once needs that many copies per craft: sources [5, 5,
                // 7] with qty 2 need 4 of module 5 and 2 of module 7.
                if (sourceModules != null) {
                    for (int i = 0; i < sourceModules.Count; ++i) {
                        int moduleID = sourceModules[i];
                        int count = 0;
                        for (int j = 0; j < sourceModules.Count; ++j) {
                            if (sourceModules[i] == sourceModules[j]) {
                                count++;
                            }
                        }

                        if (!CoreModules.ContainsKey(moduleID.ToString()) || CoreModules[moduleID.ToString()] < (count * qty)) {
                            //not enough required cores exist
                            return false;
                        }
                    }
                }

                // The submodule is checked only when both its id and its amount were set in the
                // master record; the need is Amount times qty.
                if (coreModule.__isset.sourceCoreSubmodule && coreModule.__isset.amount) {
                    String submoduleID = coreModule.SourceCoreSubmodule.ToString();
                    if (!CoreSubModules.ContainsKey(submoduleID.ToString()) || CoreSubModules[submoduleID.ToString()] < (coreModule.Amount * qty)) {
                        return false;
                    }
                }
                return true;
            }
            else {
                return false;
            }          
        }

        public CostPattern GetCurrentCostPattern(int patternId) {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();            
            // With two purchases recorded, currentCount is 3, so the pattern for the third
            // purchase is looked up.
            int currentCount = GetCurrentCostCount(patternId) + 1; //Server counts from 0, client from 1...
            return md.GetCostPatternByPatternIdAndCount(patternId, currentCount);
        }

        public int GetCurrentCostCount(int patternId) {
            CostCount count;
            // Reads from the registered Gamer, keyed by the pattern id as a string; a pattern
            // never bought gives 0.
            if (SuperNovaModelManager.Instance.Get<Gamer>().costCount.TryGetValue(string.Empty + patternId, out count)) {
                return count.Count;
            }
            return 0;
        }

        public bool IsAffordable(CostPattern pattern) {
            // Hard currency is compared with the wallet Credits, and soft currency with the
            // balance of the pattern's CurrencyId item; any other payment type is never
            // affordable.
            switch (pattern.Payment) {
                case Const.PaymentType.HardCurrency: //LCD
                    return Credits >= pattern.Cost;
                case Const.PaymentType.SoftCurrency: //Item
                    return ItemBalance(pattern.CurrencyId) >= pattern.Cost;
                default:
                    return false;
            }
        }

        public int GetMaxCostCount(int patternId) {
            // Maps cost pattern ids to VIP limits: 4 and 5 share the energy purchase limit, 6 uses
            // the skill point limit, 7 the cash limit and 3 the stage clear limit, while 1, 2 and
            // any other id give 0.
            switch (patternId) {
                case 5:
                    return MaxEnergyPurchase;

                case 4:
                    return MaxEnergyPurchase;

                case 7:
                    return MaxCashPurchase;

                case 6:
                    return this.VIP.GetMaxSkillPoints();

                case 1:
                    return 0;

                case 3:
                    return MaxStageClear;

                case 2:
                    return 0;

                default:
                    return 0;

            }
        }

        public int CurrentCashPurchase {
            get {
                // The pattern id comes from KeyValue, falling back to 0 when the key is absent.
                int costPatternId = KeyValue.GetIntValue("cash_purchase_cost_pattern", 0);
                return GetCurrentCostCount(costPatternId);
            }
        }

        /// <summary>
        /// Every VIP-based limit below recomputes the VIP level from VipPoints on each read.
        /// </summary>
        public int MaxCashPurchase {
            get {
                return VIP.GetMaxCashPurchase();
            }
        }

        public int MaxStoreRefresh {
            get {
                return this.VIP.MaxShopRestock;
            }
        }

        public int MaxStageClear {
            get {
                return this.VIP.MaxStageClearReset;
            }
        }

        public int MaxSurvivalClear {
            get {
                return VIP.GetMaxSurvivalResetLimit();
            }
        }

        public int MaxEnergyPurchase {
            get {
                return this.VIP.MaxEnergyPurchase;
            }
        }

        public int CurrentClearStage {
            get {
                // Counts purchases made on the stage clear reset pattern named in KeyValue.
                int costPatternId = KeyValue.GetIntValue("stage_clear_limit_reset_cost_pattern", 0);
                return GetCurrentCostCount(costPatternId);
            }
        }

        //------------------ AI Section Start ---------------------------------//

        public int AiCraftInProgress {
            // Counts every occupied entry, including null values; a null dictionary counts as 0.
            get { return aisInprogress == null ? 0 : aisInprogress.Count; }
        }

        public bool HasAiCraftSlots() {
            // Strictly less: 2 slots with 2 crafts running gives false.
            return AiCraftInProgress < AiCraftSlots;
        }

        /// <summary>
        /// The craft of the given AI chip in any slot, or null when none is running.
        /// </summary>
        public GamerAICraft GetAICraftingByAIID(int aiId) {
            // Returns the first match found while enumerating the dictionary, which has no defined
            // order.
            if (aisInprogress == null) {
                return null;
            }
            foreach (GamerAICraft craft in aisInprogress.Values) {
                if (craft != null && craft.AIId == aiId) {
                    return craft;
                }
            }
            return null;
        }

        /// <summary>
        /// True when some craft has finished and waits to be claimed.
        /// </summary>
        public bool AnyAICompleted() {
            // A FinishIn of 0 or less counts as finished; null entries are skipped.
            if (aisInprogress == null) {
                return false;
            }
            foreach (GamerAICraft craft in aisInprogress.Values) {
                if (craft != null && craft.FinishIn <= 0) {
                    return true;
                }
            }
            return false;
        }

        //------------------ Deck Section Start ---------------------------------//

        /// <summary>
        /// Stores the deck under the id, replacing any deck kept there.
        /// </summary>
        public void SetDeck(string deckId, Deck deck) {
            // The deck's Id is overwritten so it always matches its key; Decks must be non-null,
            // and subscribers are notified after the store.
            deck.Id = deckId;
            Decks[deckId] = deck;
            RaiseEvent(this);
        }

        public Deck GetDeck(string deckId) {
            if( Decks.ContainsKey(deckId)) {
                return Decks[deckId];
            } else {
                // The new deck is not added to Decks, so changes to it are lost unless it is
                // passed to SetDeck.
                return new Deck(deckId);
            }
        }

        //------------------ Pilot Section Start ---------------------------------//
        public List<GamerPilot> GetGamerPilots(HashSet<Func<GamerPilot, bool>> filters = null, Comparer<GamerPilot> sortComparer = null) {
            // Pilots passing every filter are re-keyed by PilotId before being listed; without a
            // comparer the order follows that dictionary.
            Dictionary<int, GamerPilot> pilotDictionary = new Dictionary<int, GamerPilot>();
            foreach (GamerPilot gamerPilot in Pilots.Values) {
                if( FilterGamerPilot(filters, gamerPilot) ) {
                    pilotDictionary.Add(gamerPilot.PilotId, gamerPilot);
                }
            }

            List<GamerPilot> gamerPilots = new List<GamerPilot>( pilotDictionary.Values );

            if (sortComparer != null) {
                gamerPilots.Sort(sortComparer);
            }

            return gamerPilots;
        }

        /// <summary>
        /// Every filter must pass; a null or empty set passes every pilot.
        /// </summary>
        bool FilterGamerPilot(HashSet<Func<GamerPilot, bool>> filters, GamerPilot gamerPilot) {
            if( filters == null ) {
                return true;
            }
            foreach (Func<GamerPilot, bool> filter in filters ) {
                if(!filter(gamerPilot)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Null when no pilot of that family is owned.
        /// </summary>
        public GamerPilot GetGamerPilotByFamilyId(int familyId) {
            if( ! HasPilotInFamily(familyId) ) {
                return null;
            }
            return Pilots[familyId];
        }

        public bool HasPilot(Pilot pilot) {
            if( pilot == null ) {
                return false;
            }
            
            return HasPilot(pilot.Id, pilot.FamilyId);
        }
        
        /// <summary>
        /// True only when the owned pilot of that family has exactly this pilot id; owning another
        /// pilot of the same family gives false.
        /// </summary>
        public bool HasPilot(int pilotId, int familyId) {
            GamerPilot gamerPilot = GetGamerPilotByFamilyId(familyId);
            return gamerPilot != null && gamerPilot.PilotId == pilotId;
        }
        
        public bool HasPilotInFamily(Pilot pilot) {
            if( pilot == null ) {
                return false;
            }
            
            return HasPilotInFamily(pilot.FamilyId);
        }
        
        public bool HasPilotInFamily(int familyId) {
            return Pilots.ContainsKey(familyId);
        }

        /// <summary>
        /// Follows pilot, then its RequiredModule, then the module id into PilotModules; a null at
        /// any step gives 0.
        /// </summary>
        public int PilotModuleCount(Pilot pilot) {
            if( pilot == null ) {
                return 0;
            }
            
            return PilotModuleCount(pilot.RequiredModule);
        }
        
        public int PilotModuleCount(PilotModule pilotModule) {
            if (pilotModule == null) {
                return 0;
            }
            
            return PilotModuleCount(pilotModule.Id);
        }
        
        /// <summary>
        /// A module never owned gives 0.
        /// </summary>
        public int PilotModuleCount(int moduleId ) {
            string key = moduleId.ToString ();
            if( PilotModules.ContainsKey(key) ) {
                return PilotModules[key];
            } else {
                return 0;
            }
        }
        
        public bool CanUnlock(Pilot pilot) {
            if( pilot == null ) {
                return false;
            }
            
            // A family already owned can't be unlocked again; otherwise the master pilot decides
            // from the owned module count.
            return !HasPilotInFamily( pilot ) && pilot.CanUnlock( PilotModuleCount(pilot) );
        }
        
        /// <summary>
        /// Stops at the first pilot in MasterData that can be unlocked.
        /// </summary>
        public bool CanUnlockAnyPilot() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            foreach (Pilot pilot in md.Pilot.Values) {
                if ( CanUnlock (pilot)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a cash check: Cash must be at least NextGradeCost.
        /// </summary>
        public bool CanUpgrade(Pilot pilot) {
            return (CanUpgradeIgnoringCash(pilot) && ! (Cash < pilot.NextGradeCost) );
        }

        /// <summary>
        /// Requires owning that exact pilot id, then lets the master pilot judge the module count.
        /// </summary>
        public bool CanUpgradeIgnoringCash(Pilot pilot) {
            return HasPilot(pilot) && pilot.CanUpgrade( PilotModuleCount(pilot) );
        }
        
        /// <summary>
        /// Goes through the owned pilots' master records, so only pilots already held are checked.
        /// </summary>
        public bool CanUpgradeAnyPilot() {
            foreach (GamerPilot gamerPilot in Pilots.Values) {
                if (CanUpgrade(gamerPilot.MasterPilot)) {
                    return true;
                }
            }
            return false;
        }

        public bool CanUpgradeAnyPilotIgnoringCash() {
            foreach (GamerPilot gamerPilot in Pilots.Values) {
                if (CanUpgradeIgnoringCash(gamerPilot.MasterPilot)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An owned family gives its current master's UpgradeIntoPilot; otherwise MasterData
        /// supplies the family's pilot through GetUniquePilot.
        /// </summary>
        public Pilot GetNextPilotGrade(int familyId) {
            GamerPilot gamerPilot = GetGamerPilotByFamilyId(familyId);
            if( gamerPilot != null ) {
                return gamerPilot.MasterPilot.UpgradeIntoPilot;
            } else {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                return md.GetUniquePilot(familyId);
            }
        }
        
        /// <summary>
        /// Owned families give UpgradeModuleCount and unowned ones the BuildModuleCount of the
        /// pilot from GetUniquePilot.
        /// </summary>
        public int GetModuleCountForNextPilotGrade(int familyId) {
            GamerPilot gamerPilot = GetGamerPilotByFamilyId(familyId);
            if( gamerPilot != null ) {
                return gamerPilot.MasterPilot.UpgradeModuleCount;
            } else {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                return md.GetUniquePilot(familyId).BuildModuleCount;
            }
        }
        
        //--------------------- Pilot Skills -----------------------//
        public bool IsPilotSkillUnlocked(GamerPilotSkill skill) {
            // The skill's family comes from its master record; the pilot of that family must be
            // owned and must report the skill unlocked.
            if( skill == null ) {
                return false;
            }
            PilotSkill masterPilotSkill = skill.PilotSkill;
            int pilotFamilyId = masterPilotSkill.FamilyId;
            GamerPilot gamerPilot = GetGamerPilotByFamilyId(pilotFamilyId);
            return gamerPilot != null && gamerPilot.IsSkillUnlocked(skill);
        }

        /// <summary>
        /// Needs skill points above 0 from Stats, an unlocked and upgradable skill, an owned pilot,
        /// and a next level in the skill's pattern whose ReqLevel does not exceed the pilot's
        /// Grade. From level 3 the check reads level 4: ReqLevel 5 against Grade 4 gives false.
        /// </summary>
        public bool IsPilotSkillUpgradableIgnoreCash(GamerPilotSkill skill) {
            if (skill == null) {
                return false;
            }

            int skillPoints = Stats.CalculatedSkillPoints;
            bool sufficientSkillPoints = skillPoints > 0;
            
            if (!sufficientSkillPoints) {
                return false;
            }

            if (!this.IsPilotSkillUnlocked(skill) || !skill.IsUpgradable) {
                return false;
            }

            GamerPilot gamerPilot = GetGamerPilotByFamilyId(skill.PilotSkill.FamilyId);
            if (gamerPilot == null) {
                return false;
            }

            int nextLevel = skill.Level + 1;
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            Dictionary<int, SkillLevel> nextLevels = md.GetSkillLevelsForPattern( skill.PilotSkill.LevelPattern );
            if( nextLevels == null || !nextLevels.ContainsKey(nextLevel) || nextLevels[nextLevel].ReqLevel > gamerPilot.Grade) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares Cash with the Cost of the skill's next level.
        /// </summary>
        public bool IsPilotSkillUpgradeAffordable(GamerPilotSkill skill) {
            if( skill == null ) {
                return false;
            }
            SkillLevel skillLevel = skill.NextSkillLevel;
            long cost = skillLevel.Cost;
            return this.Cash >= cost;
        }
        
        //----------------- Robot Section ---------------------------------//
        public bool OwnsRobotBody(int familyId) {
            // Owned means an entry exists under the family id.
            return GamerRobotForFamilyId(familyId) != null;
        }
        
        /// <summary>
        /// Returns null when the family is not owned.
        /// </summary>
        public GamerRobot GamerRobotForFamilyId(int familyId) {
            GamerRobot gamerRobot;
            this.RobotBodys.TryGetValue( familyId, out gamerRobot );
            return gamerRobot;
        }

        /// <summary>
        /// Older names of GamerRobotForFamilyId.
        /// </summary>
        public GamerRobot getRobot(int familyId) {
            return GamerRobotForFamilyId(familyId);
        }

        /// <summary>
        /// The parameter is treated as a family id.
        /// </summary>
        public GamerRobot GamerRobotForId(int familyId) {
            return GamerRobotForFamilyId(familyId);
        }

        /// <summary>
        /// Delegates are matched by equality, so removing a filter needs a delegate with the same
        /// method and target that was added.
        /// </summary>
        HashSet<Func<GamerRobot, bool>> _robotFilterFunctions = new HashSet<Func<GamerRobot, bool>>();

        /// <summary>
        /// Robot list filters chosen by the player; a filter is removed by passing the same
        /// delegate again.
        /// </summary>
        public void AddRobotFilterFunction(Func<GamerRobot, bool> filter) {
            _robotFilterFunctions.Add(filter);
        }

        public void RemoveRobotFilterFunction(Func<GamerRobot, bool> filter) {
            _robotFilterFunctions.Remove(filter);
        }

        /// <summary>
        /// Exposes the set itself, so later adds and removes show through it.
        /// </summary>
        public IEnumerable<Func<GamerRobot, bool>> RobotFilterFunctions { get { return _robotFilterFunctions; } }

        /// <summary>
        /// True when some robot can be unlocked, upgraded, have its OS upgraded, or get a core
        /// module fitted or crafted.
        /// </summary>
        public bool HasRobotNotification() {
            // Checks run in this order and stop at the first true.
            return CanUnlockAnyRobot() || CanUpgradeAnyRobot() || CanUpgradeOSAnyRobot()
                || CanAssignAnyModule() || CanCraftAnyAssignableModule();
        }

        /// <summary>
        /// Robots passing every filter are re-keyed by RobotBodyId before being listed; the
        /// comparer is optional.
        /// </summary>
        public List<GamerRobot> GetGamerRobots( HashSet<Func<GamerRobot, bool>> filters = null, Comparer<GamerRobot> sortComparer = null ) {
            Dictionary<int, GamerRobot> robotDictionary = new Dictionary<int, GamerRobot>();
            foreach (GamerRobot gamerRobot in RobotBodys.Values) {
                if( FilterGamerRobot(filters, gamerRobot) ) {
                    robotDictionary.Add( gamerRobot.RobotBodyId, gamerRobot);
                }
            }
            
            List<GamerRobot> gamerRobots = new List<GamerRobot>( robotDictionary.Values );
            
            if (sortComparer != null) {
                gamerRobots.Sort(sortComparer);
            }
            
            return gamerRobots;
        }
        
        /// <summary>
        /// Every filter must pass; a null or empty set passes every robot.
        /// </summary>
        bool FilterGamerRobot(HashSet<Func<GamerRobot, bool>> filters, GamerRobot gamerRobot) {
            if( filters == null ) {
                return true;
            }
            foreach (Func<GamerRobot, bool> filter in filters ) {
                if(!filter(gamerRobot)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Grade is read from each robot's master record.
        /// </summary>
        public IList<GamerRobot> GetRobotsByGrade(int grade)
        {
            List<GamerRobot> list = new List<GamerRobot>();

            foreach (GamerRobot gamerRobot in RobotBodys.Values) {
                if( gamerRobot.Master.Grade == grade) {
                    list.Add(gamerRobot);
                }
            }

            return list;
        }
        
        /// <summary>
        /// Needs the family not yet owned, an entry for the robot's required module, a positive
        /// BuildModuleCount, and at least that many modules: 30 needed with 30 owned gives true.
        /// </summary>
        public bool CanUnlockRobot(Robot robot) {
            if( robot == null ) {
                return false;
            }
            if (OwnsRobotBody(robot.FamilyId)) {
                return false;
            }
            string moduleKey = robot.ReqModule.ToString();
            if (!RobotModules.ContainsKey(moduleKey)) {
                return false;    
            }
            if( robot.BuildModuleCount <= 0 ) {
                return false;
            }
            return (RobotModules[moduleKey] >= robot.BuildModuleCount);
        }

        /// <summary>
        /// Uses the per-robot crafting-ready flag and stops at the first robot that has it set.
        /// </summary>
        public bool CanCraftAnyAssignableModule() {
            foreach (GamerRobot bot in RobotBodys.Values) {
                if (bot.CoreModuleCraftingReady) {
                    return true;
                }
            }
            return false;
        }

        public bool CanAssignAnyModule() {
            foreach (GamerRobot bot in RobotBodys.Values) {
                if (bot.CoreModuleAsignmentReady) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Master robots at max grade are skipped before the unlock check.
        /// </summary>
        public bool CanUnlockAnyRobot() {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            foreach (Robot robot in md.Robot.Values) {
                if (robot.IsMaxGrade) {
                    continue;
                }
                if (CanUnlockRobot(robot)) {
                    return true;
                }
            }
            return false;
        }
        
        public bool CanUpgradeAnyRobot() {
            foreach (GamerRobot gamerRobot in RobotBodys.Values) {
                if (gamerRobot.CanUpgradeRobot) {
                    return true;
                }
            }
            return false;
        }

        public bool CanUpgradeOSAnyRobot() {
            foreach (GamerRobot gamerRobot in RobotBodys.Values) {
                if (gamerRobot.IsReadyForCoreUpgrade) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1, not 0, for a null robot or a module never owned, so callers can tell that
        /// apart from an owned count of zero.
        /// </summary>
        public int GetRobotModuleCount(Robot robot) {
            if( robot == null ) {
                return -1;
            }
            string moduleKey = robot.ReqModule.ToString();
            if (!RobotModules.ContainsKey(moduleKey)) {
                return -1;    
            }
            return (RobotModules[moduleKey]);
        }
        
        /// <summary>
        /// An owned family gives its master's NextGrade; otherwise the family's entry in
        /// MasterData's unique robot dictionary.
        /// </summary>
        public Robot GetNextRobotGrade(int familyId) {
            GamerRobot gamerRobot = GamerRobotForFamilyId(familyId);
            if( gamerRobot != null ) {
                return gamerRobot.Master.NextGrade;
            } else {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                return md.GetUniqueRobotsDictionary()[familyId];
            }
        }

        /// <summary>
        /// UpgradeModuleCount for owned families, otherwise the BuildModuleCount of the family's
        /// unique robot.
        /// </summary>
        public int GetModuleCountForNextRobotGrade(int familyId) {
            GamerRobot gamerRobot = GamerRobotForFamilyId(familyId);
            if( gamerRobot != null ) {
                return gamerRobot.Master.UpgradeModuleCount;
            } else {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                return md.GetUniqueRobotsDictionary()[familyId].BuildModuleCount;
            }
        }

//-------------------------Achievement Section Start-------------------------/
        public List<Achievement> GetAvailableMissions(bool daily = false) {
            // Keeps unlocked, active missions that aren't claimed. Nulls sort first and type 99
            // sorts last; claimable missions come before the rest, ordered by ascending Priority;
            // the rest are ordered by completion fraction, highest first, then Priority.
            List<Achievement> rv = GetUnlockedMissions(daily).FindAll( a => IsUnclaimed(a) );
            rv.Sort( (Achievement a, Achievement b ) => {
                    if( a == null && b == null ) {
                        return 0;
                    } else if( a == null ) {
                        return -1;
                    } else if( b == null ) {
                        return 1;
                    }

                    if (a.Type == 99) {
                        return 1;
                    }
                    if (b.Type == 99) {
                        return -1;
                    }

                    bool aCanClaimIt = CanClaimMission(a);
                    bool bCanClaimIt = CanClaimMission(b);
                    if (aCanClaimIt && bCanClaimIt) {
                        return a.Priority.CompareTo(b.Priority);                        
                    } else if (aCanClaimIt) {
                        return -1;
                    } else if (bCanClaimIt) {
                        return 1;
                    }
                    
                    // Float division gives fractions: 3 of 10 (0.3) sorts before 1 of 5 (0.2).
                    float aCompletion = (GetMissionStat(a) / (float)GetMissionRequiredStat(a));
                    float bCompletion = (GetMissionStat(b) / (float)GetMissionRequiredStat(b));                  
                    int completionComparison = bCompletion.CompareTo(aCompletion);
                    
                    if( completionComparison != 0 ) {
                        return completionComparison;
                    } else return a.Priority.CompareTo(b.Priority);
            });
            return rv;
        }

        /// <summary>
        /// Types 8 and 7 count as active only while MasterData has a current event; every other
        /// type is always active.
        /// </summary>
        public bool IsActive(Achievement achievement) {
            if (achievement.Type == 8 || achievement.Type == 7) {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                return (md.GetCurrentEvent() != null);
            } else {
                return true;
            }
        }
        
        public bool IsUnlocked(Achievement achievement) {
            if (achievement.UnlockLevel > CurrentLevel) {
                return false;
            }
            
            // Needs UnlockLevel at or below the current level, and either no prerequisite
            // (UnlockedBy 0) or that prerequisite among the lifetime claims.
            return achievement.UnlockedBy == 0 || Array.Find(LifetimeClaimedMissions, t => t == achievement.UnlockedBy) != 0;
        }
        
        /// <summary>
        /// A mission found in either claimed array counts as claimed, whatever its Daily flag.
        /// </summary>
        public bool IsUnclaimed(Achievement achievement) {
            if (Array.Find(LifetimeClaimedMissions, t => t == achievement.Id) != 0) {
                return false;
            }
            if (Array.Find(DailyClaimedMissions, t => t == achievement.Id) != 0) {
                return false;
            }
            return true;
        }
        
        public int GetUnclaimedMissonCount() {
            return (this.GetUnclaimedDailyMissonCount() + this.GetUnclaimedLifetimeMissonCount());
        }
        
        /// <summary>
        /// Counts daily missions not yet claimed today whose goal is met; this does not consult
        /// IsActive.
        /// </summary>
        public int GetUnclaimedDailyMissonCount() {
            int count = 0;
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            foreach (Achievement achievement in md.Achievement) {
                
                if (!achievement.Daily) {
                    continue;
                }
                if (Array.Find(DailyClaimedMissions, t => t == achievement.Id) != 0) {
                    continue;
                }
                if (this.CanClaimMission(achievement)) {
                    count++;
                }
            }
            return count;
        }
        
        /// <summary>
        /// Same count for non-daily missions, checked against the lifetime claims.
        /// </summary>
        public int GetUnclaimedLifetimeMissonCount() {
            int count = 0;
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            foreach (Achievement achievement in md.Achievement) {
                
                if (achievement.Daily) {
                    continue;
                }
                if (Array.Find(LifetimeClaimedMissions, t => t == achievement.Id) != 0) {
                    continue;
                }
                if (this.CanClaimMission(achievement)) {
                    count++;
                }
            }
            return count;   
        }
        
        /// <summary>
        /// Requires the mission to be unlocked; type 16 is claimable inside a time window and every
        /// other type once its stat reaches the goal.
        /// </summary>
        public bool CanClaimMission(Achievement mission) {
            if (!this.IsUnlocked(mission)) {
                return false;
            }
            
            switch (mission.Type) {
            case 16:
                return CanClaimMissionLoginTime(mission);
            default:
                return CanClaimMissionDefault(mission);
            }
        }
        
        private bool CanClaimMissionDefault(Achievement mission) {
            return GetMissionStat(mission) >= GetMissionRequiredStat(mission);
        }
        
        /// <summary>
        /// Reads daily or lifetime stats by the mission's Daily flag, then by type and by parameter
        /// (0 when unset). The value is capped at the goal, so 12 against an Amount of 10 gives 10,
        /// and any missing level gives 0.
        /// </summary>
        public int GetMissionStat(Achievement mission) {
            Dictionary<int, Dictionary<int, int>> stats;
            if( mission.Daily ) {
                stats = MissionDailyStats;
            } else {
                stats = MissionLifeTimeStats;
            }
            if (stats == null) {
                return 0;
            }
            if( stats.ContainsKey(mission.Type) ) {
                int parameter = 0;
                if( mission.__isset.parameter ) {
                    parameter = mission.Parameter;
                }
                Dictionary<int, int> missionAchievements = stats[mission.Type];
                if( missionAchievements.ContainsKey( parameter ) )
                {
                    return System.Math.Min( missionAchievements[parameter], GetMissionRequiredStat(mission) );
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Type 99's goal is the number of unlocked, active daily missions minus one, never below
        /// 0: six such missions give 5. Other types use Amount.
        /// </summary>
        public int GetMissionRequiredStat(Achievement mission) {
            if (mission.Type == 99) {
                return System.Math.Max(GetUnlockedMissions(true).Count - 1, 0);
            }
            return mission.Amount;
        }
        
        /// <summary>
        /// Missions must match the Daily flag and be both unlocked and active.
        /// </summary>
        public List<Achievement> GetUnlockedMissions(bool daily = false) {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            return md.Achievement.FindAll(a => a.Daily == daily && 
                                          IsUnlocked(a) && IsActive (a) );
        }
        
        /// <summary>
        /// The window comes from the FreeCampaignEnergy entry named by the mission's Parameter, and
        /// server Unix seconds are turned into a UTC DateTime to read the hour.
        /// </summary>
        private bool CanClaimMissionLoginTime(Achievement mission) {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            FreeCampaignEnergy energy = md.FreeCampaignEnergy[mission.Parameter];
   
            System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            time = time.AddSeconds( ServerNow );
            // The start hour is inclusive and the end hour exclusive, compared in UTC. For example,
            // with StartHour 12 and EndHour 14, hours 12 and 13 qualify.
            if (time.Hour >= energy.StartHour && time.Hour < energy.EndHour) {
                return true;
            }
            
            return false;
        }

        //------------------------ News ----------------------------------------//

        public int GetUnreadNewsCount() {
            // Counts active news from MasterData whose id is missing from News.
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            List<News> news = md.GetActiveNews();
            
            int unreadNewsCount = 0;
            
            foreach(News n in news) {
                if (IsNewsUnread(n.Id)) {
                    unreadNewsCount++;
                }
            }
            return unreadNewsCount;
        }
        
        /// <summary>
        /// IndexOf gives -1 for an id not in News, which means unread.
        /// </summary>
        public bool IsNewsUnread(int id) {
            return System.Array.IndexOf( News, id ) < 0;
        }

        //------------------------ Store ----------------------------------------//


        public bool IsAbleToBuyItem(StoreBucketItem item) {
            // Picks the owned amount and the KeyValue cap key by product type. Module types read
            // the matching count dictionary. Items use Cash for the cash id, the owned quantity
            // for XP boosts, and campaign or arena energy from Stats. An XP boost not yet owned
            // leaves the amount at 0 and no cap key chosen.
            int amountProduct = 0;
            String key = string.Empty;
            Dictionary<string, int> primaryModify = null;            
            switch (item.Type) {
                case Const.ProductType.RobotModule:
                    primaryModify = this.RobotModules;
                    key = "max_robot_module";
                    break;
                case Const.ProductType.CoreModule:
                    primaryModify = this.CoreModules;
                    key = "max_core_module";
                    break;
                case Const.ProductType.CoreSubmodule:
                    primaryModify = this.CoreSubModules;
                    key = "max_core_submodule";
                    break;
                case Const.ProductType.PilotModule:
                    primaryModify = this.PilotModules;
                    key = "max_pilot_rep";
                    break;
                case Const.ProductType.Item:
                    MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                    Item product = md.GetItem( item.ProductId );
                    if (item.ProductId == (int)Const.Store.Cash) {
                        amountProduct = this.Cash;
                        key = "max_cash";
                    }
                    else if (product.Type == "XP boost") {
                        if (Items.ContainsKey(item.ProductId.ToString())) {
                            amountProduct = Items[item.ProductId.ToString()].Quantity;
                            key = "max_xp_item";
                        }
                    }
                    else if (product.Type == "Campaign energy") {
                        amountProduct = this.Stats.CampaignEnergy;
                        key = "max_campaign_energy_item";
                    }
                    else if (product.Type == "Arena energy") {
                        amountProduct = this.Stats.ArenaEnergy;
                        key = "max_arena_energy_item";
                    }
                    break;
                default:

                    break;
            }
            // Module counts are taken here for the four module types; a module not yet owned stays
            // at 0.
            if (primaryModify != null && primaryModify.ContainsKey(item.ProductId.ToString())) {
                amountProduct = primaryModify[item.ProductId.ToString()];
            }
            int totalAtLocal = amountProduct;
            int totalAfterBuy = KeyValue.GetIntValue(key, 0);
            // A cap of 0 means no limit. Otherwise owned plus bought must fit: cap 999, owned 990
            // and buying 10 gives 1000, so false.
            return totalAfterBuy == 0 || ((totalAtLocal + item.Quantity) <= totalAfterBuy);
        }

        public bool IsStoreAvailable(Store store) {
            if (store == null) {
                return false;
            }
            return IsStoreAvailable(store.Id);
        }

        /// <summary>
        /// A store is available only while its id string is a key in stores.
        /// </summary>
        public bool IsStoreAvailable(int storeId) {
            return this.stores.ContainsKey(storeId.ToString());
        }

        /// <summary>
        /// Same payment rule as the cost pattern overload, using the item's Price and CurrencyId.
        /// </summary>
        public bool IsAffordable(StoreBucketItem item) {
            switch (item.Payment) {
                case Const.PaymentType.HardCurrency: //LCD
                    return Credits >= item.Price;
                case Const.PaymentType.SoftCurrency: //Item
                    return ItemBalance(item.CurrencyId) >= item.Price;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps a store id to the server time, in seconds, when the player last viewed it; saved to
        /// PlayerPrefs by MarkStoreSeen.
        /// </summary>
        Dictionary<int, int> _seenStores;

        /// <summary>
        /// Loads only once per instance; an empty or missing preference gives an empty map.
        /// </summary>
        void initSeenStore()
        {
            if (_seenStores == null)
            {
                var bytes = UnityEngine.PlayerPrefs.GetString("seen_store_times");
                if (!String.IsNullOrEmpty(bytes))
                {
                    _seenStores = JsonConvert.DeserializeObject<Dictionary<int, int>>(bytes);
                }
                else {
                    _seenStores = new Dictionary<int, int>();
                }
            }
        }

        /// <summary>
        /// Seen means viewed strictly after the store's last refresh: viewed at 1000 with a refresh
        /// at 900 gives true, and a refresh at 1000 gives false. The store must be present in
        /// stores.
        /// </summary>
        public bool HasSeenStore( Store store )
        {
            initSeenStore ();
            if (!_seenStores.ContainsKey(store.Id)) return false;
            if (_seenStores [store.Id] >  stores [store.Id.ToString()].LastRefreshTime )
            {
                return true;
            }
            return false;
        }

        public void MarkStoreSeen(Store store)
        {
            initSeenStore ();
            // Server time is narrowed to int before storing, then the whole map is saved; unlike
            // MarkAsSeen, no event is raised.
            if (_seenStores.ContainsKey (store.Id))
                _seenStores [store.Id] = (int)ServerNow;
            else
                _seenStores.Add (store.Id, (int)ServerNow);
             var bytes = JsonConvert.SerializeObject (_seenStores);
            UnityEngine.PlayerPrefs.SetString ("seen_store_times", bytes);
        }


        /// <summary>
        /// Cache of TutorialStepsCompleted, built on the first IsTutorialStepComplete call.
        /// </summary>
        HashSet<int> _stepsCompleted;

        public bool IsTutorialStepComplete(int id)
        {
            // TutorialStepsCompleted must be non-null at this first call.
            if (_stepsCompleted == null) {
                _stepsCompleted = new HashSet<int> ();
                for (var i = 0; i < TutorialStepsCompleted.Length; i++) {
                    _stepsCompleted.Add (TutorialStepsCompleted [i]);
                }
            }
            return _stepsCompleted.Contains (id);
        }

        public int CurrentVipLevel {
            get { return this.VIP.Level; }
        }

        /// <summary>
        /// Computed from VipPoints on each access; nothing is cached.
        /// </summary>
        public VIPLevel VIP {
            get { return  VIPLevel_Extensions.GetVIPLevelFromPoints(VipPoints); }
        }
    }
}
