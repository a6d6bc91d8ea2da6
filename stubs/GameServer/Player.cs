// Stand-in for the game server: the one player it keeps, in the game's own model classes.
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    /// <summary>
    /// The player's models as the client holds them (Gamer, CampaignProgress, GamerProgressDaily,
    /// GamerGifts, GamerEventProgress, EventStatus, ArenaRegistration) and the server's own
    /// bookkeeping, with the rules that the handlers share: time and game days, energy and skill
    /// points that recover with time, currencies, rewards, XP and levels.
    /// </summary>
    public class Player
    {
        public const long GamerId = 1001;

        readonly MasterData _md;
        readonly Random _random;

        /// <summary>A veteran starts at the master data's top level (the arena, survival and Titan Hunt open), its robots at level 10.</summary>
        public Player(MasterData md, int seed, bool exists, bool veteran = false)
        {
            _md = md;
            _random = new Random(seed);
            Exists = exists;
            Create();
            if (!veteran)
                return;
            Gamer.Xp = _md.PlayerLevel.Max(l => l.Xp);
            foreach (var robot in Gamer.RobotBodys.Values)
                robot.Xp = _md.RobotLevel.Single(l => l.Level == 10).Xp;
        }

        public MasterData Md { get { return _md; } }

        public Random Random { get { return _random; } }

        /// <summary>Whether the platform user has a gamer yet; login makes one.</summary>
        public bool Exists { get; set; }

        /// <summary>The platform token last seen at pre-login or login.</summary>
        public string Token { get; set; }

        public Gamer Gamer { get; private set; }
        public CampaignProgress Campaign { get; private set; }
        public GamerProgressDaily Daily { get; private set; }
        public GamerGifts Gifts { get; private set; }
        public GamerEventProgress EventProgress { get; private set; }
        public EventStatus EventStatus { get; private set; }
        public ArenaRegistration Arena { get; private set; }

        /// <summary>Hard currency: the platform wallet, which starts at 0 and that only a paid bank purchase fills.</summary>
        public int Credits { get; set; }

        /// <summary>Bank purchases that billing has paid (SKU and credits) and that no /bank/transactionDone has granted yet.</summary>
        public List<KeyValuePair<string, int>> PaidBankPurchases { get; } = new List<KeyValuePair<string, int>>();

        /// <summary>The stage being played (0 for none) and the deck it was started with.</summary>
        public int CurrentStageId { get; set; }
        public Deck CurrentDeck { get; set; }

        /// <summary>Survival: whether a stage is being played, and its deck.</summary>
        public bool SurvivalInProgress { get; set; }

        /// <summary>When each gacha offer may be drawn again (unix seconds), and draws per offer today.</summary>
        public readonly Dictionary<int, long> OfferCooldowns = new Dictionary<int, long>();
        public readonly Dictionary<int, int> OfferDrawsToday = new Dictionary<int, int>();

        /// <summary>Read news ids.</summary>

        int _nextGiftId = 1;
        long _day;

        /// <summary>The models the client stores by name, which patches can update: name, id, model, class.</summary>
        public IEnumerable<KeyValuePair<string, object>> PatchableModels
        {
            get
            {
                yield return new KeyValuePair<string, object>("Gamer", Gamer);
                yield return new KeyValuePair<string, object>("CampaignProgress", Campaign);
                yield return new KeyValuePair<string, object>("GamerProgressDaily", Daily);
                yield return new KeyValuePair<string, object>("GamerGifts", Gifts);
                yield return new KeyValuePair<string, object>("GamerEventProgress", EventProgress);
                yield return new KeyValuePair<string, object>("ArenaRegistration", Arena);
            }
        }

        #region snapshots

        /// <summary>The player's models as JSON, and the server's own counters.</summary>
        public Dictionary<string, JToken> Snapshot()
        {
            var snapshot = PatchableModels.ToDictionary(m => m.Key, m => Wire.ToJson(m.Value));
            snapshot["EventStatus"] = Wire.ToJson(EventStatus);
            snapshot["#credits"] = Credits;
            snapshot["#stage"] = CurrentStageId;
            snapshot["#deck"] = Wire.ToJson(CurrentDeck);
            snapshot["#survival"] = SurvivalInProgress;
            snapshot["#giftId"] = _nextGiftId;
            snapshot["#cooldowns"] = JObject.FromObject(OfferCooldowns);
            snapshot["#draws"] = JObject.FromObject(OfferDrawsToday);
            return snapshot;
        }

        /// <summary>Puts the player back as a snapshot found it.</summary>
        public void Restore(Dictionary<string, JToken> snapshot)
        {
            Gamer = Wire.FromJson<Gamer>(snapshot["Gamer"]);
            Campaign = Wire.FromJson<CampaignProgress>(snapshot["CampaignProgress"]);
            Daily = Wire.FromJson<GamerProgressDaily>(snapshot["GamerProgressDaily"]);
            Gifts = Wire.FromJson<GamerGifts>(snapshot["GamerGifts"]);
            EventProgress = Wire.FromJson<GamerEventProgress>(snapshot["GamerEventProgress"]);
            EventStatus = Wire.FromJson<EventStatus>(snapshot["EventStatus"]);
            Arena = Wire.FromJson<ArenaRegistration>(snapshot["ArenaRegistration"]);
            Credits = (int)snapshot["#credits"];
            CurrentStageId = (int)snapshot["#stage"];
            CurrentDeck = Wire.FromJson<Deck>(snapshot["#deck"]);
            SurvivalInProgress = (bool)snapshot["#survival"];
            _nextGiftId = (int)snapshot["#giftId"];
            OfferCooldowns.Clear();
            foreach (var p in ((JObject)snapshot["#cooldowns"]).Properties())
                OfferCooldowns[int.Parse(p.Name)] = (long)p.Value;
            OfferDrawsToday.Clear();
            foreach (var p in ((JObject)snapshot["#draws"]).Properties())
                OfferDrawsToday[int.Parse(p.Name)] = (int)p.Value;
        }

        /// <summary>
        /// The patches from a snapshot to now, as the client reads them:
        /// {"gamer": {"1001": [patch, ...]}, ...}; the model named by exclude is left out.
        /// </summary>
        public JObject Patches(Dictionary<string, JToken> before, string exclude)
        {
            var patches = new JObject();
            foreach (var model in PatchableModels)
            {
                if (model.Key == exclude)
                    continue;
                var ops = PatchBuilder.Diff(before[model.Key], Wire.ToJson(model.Value), model.Value.GetType());
                if (ops.Count > 0)
                    patches[model.Key.ToLowerInvariant()] = new JObject { { GamerId.ToString(), ops } };
            }
            return patches;
        }

        #endregion

        #region time

        public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        int DayStartHour { get { return KeyInt("utc_day_start", 0); } }

        /// <summary>The game day (days since the epoch, starting at utc_day_start).</summary>
        public long Today { get { return (Now - DayStartHour * 3600L) / 86400; } }

        /// <summary>Unix time at which the next game day starts.</summary>
        public long NextDayAt { get { return (Today + 1) * 86400 + DayStartHour * 3600L; } }

        public int KeyInt(string key, int defaultValue)
        {
            KeyValue kv;
            int value;
            if (_md.KeyValue.TryGetValue(key, out kv) && kv != null && int.TryParse(kv.Value, out value))
                return value;
            return defaultValue;
        }

        /// <summary>
        /// Starts a new game day when one has begun: the daily counters go back to zero.
        /// </summary>
        public void StartDay()
        {
            long today = Today;
            if (today == _day)
                return;
            _day = today;
            Gamer.DailyClaimedMissions = new int[0];
            Gamer.MissionDailyStats = new Dictionary<int, Dictionary<int, int>>();
            foreach (var count in Gamer.costCount.Values)
                count.Count = 0;
            Daily.Stages = new Dictionary<string, GamerProgressDailyStage>();
            Daily.Modes = new Dictionary<int, GamerProgressDailyMode>();
            OfferDrawsToday.Clear();
        }

        #endregion

        void Create()
        {
            long now = Now;
            _day = Today;
            Gamer = new Gamer
            {
                Id = GamerId,
                GamerTag = "P" + GamerId,
                Nickname = "Pilot",
                // a new gamer has the tutorial ahead; the existing player has been through it
                TutorialStepsCompleted = Exists ? _md.TutorialStep.Keys.OrderBy(k => k).ToArray() : new int[0],
                GamerASCPurchaseHistory = new Dictionary<string, GamerASCPurchaseHistory>(),
                HighestStage = new Dictionary<string, int>(),
                StageId = 0,
                Xp = 0,
                News = new int[0],
                Badge = new int[0],
                Items = new Dictionary<string, GamerItem>(),
                RobotBodys = new Dictionary<int, GamerRobot>(),
                Pilots = new Dictionary<int, GamerPilot>(),
                DailyBonuses = new Dictionary<string, DailyBonus>(),
                CreatedAt = (int)now,
                LifetimeClaimedMissions = new int[0],
                DailyClaimedMissions = new int[0],
                MissionLifeTimeStats = new Dictionary<int, Dictionary<int, int>>(),
                MissionDailyStats = new Dictionary<int, Dictionary<int, int>>(),
                Decks = new Dictionary<string, Deck>(),
                RobotModules = new Dictionary<string, int>(),
                PilotModules = new Dictionary<string, int>(),
                CoreModules = new Dictionary<string, int>(),
                CoreSubModules = new Dictionary<string, int>(),
                costCount = new Dictionary<string, CostCount>(),
                Events = new Dictionary<string, GamerEvent>(),
                RewardClaim = new Dictionary<string, int>(),
                VipPoints = 0,
                stores = new Dictionary<string, GamerStore>(),
                seed = _random.Next(),
                Ais = new Dictionary<string, int>(),
                AiChipModules = new Dictionary<string, int>(),
                AiCraftSlots = 1,
                aisInprogress = new Dictionary<string, GamerAICraft>(),
            };
            Gamer.Stats = new GamerStats
            {
                CampaignEnergy = MaxCampaignEnergy,
                LastCampaignEnergyRecoverTime = (int)now,
                ArenaEnergy = MaxArenaEnergy,
                LastArenaEnergyRecoverTime = (int)now,
                SkillPoints = MaxSkillPoints,
                LastSkillPointRecoverTime = (int)now,
            };

            // A starting squad: one robot and one pilot of each family, a deck of them, some cash, an AI chip.
            for (int family = 1; family <= 3; family++)
            {
                AddRobot(_md.Robot[MasterDataFactory.RobotId(family, 1)]);
                AddPilot(_md.Pilot[MasterDataFactory.PilotId(family, 1)]);
            }
            var deck = new Deck("default");
            deck.RobotFamilyIds = new[] { 1, 2, 3, 0, 0 };
            deck.PilotIds = new[] { 1, 2, 3, 0, 0 };
            Gamer.Decks["default"] = deck;
            AddItem(Ids.Cash, 5000);
            AddItem(Ids.GachaTicket, 1);
            AddItem(Ids.XpChip, 5);
            Gamer.Ais["701"] = 1;

            Campaign = new CampaignProgress
            {
                Id = GamerId,
                Worlds = new Dictionary<string, CampaignProgress.GamerWorld>(),
                Regions = new Dictionary<string, CampaignProgress.GamerRegion>(),
                Stages = new Dictionary<string, CampaignProgress.GamerStage>(),
                LastStartedStageId = 0,
                LastClearedStageId = 0,
            };
            Daily = new GamerProgressDaily
            {
                Id = GamerId,
                Stages = new Dictionary<string, GamerProgressDailyStage>(),
                Modes = new Dictionary<int, GamerProgressDailyMode>(),
                Survival = new GamerProgressSurvival { Day = (int)_day, Difficulty = 0, RobotsStatus = new Dictionary<int, RobotInfo>(), EnemiesBeaten = new long[0] },
            };
            Gifts = new GamerGifts { Id = GamerId, Gifts = new Dictionary<string, Gift>(), CreatedAt = (int)now, UpdatedAt = (int)now };
            EventProgress = new GamerEventProgress { Id = GamerId, Events = new Dictionary<string, GamerEventProgressEvent>() };
            EventStatus = new EventStatus { Events = new EventStatus.Event[0] };
            Arena = new ArenaRegistration { Id = GamerId, Events = new Dictionary<string, ArenaRegistrationEvent>() };

            // A welcome gift in the inbox.
            AddGift((int)BridaFen.Robocon.Domain.Model.Const.ProductType.Item, Ids.Cash, 1000, "Welcome to the front, pilot!");
        }

        #region levels and limits

        List<PlayerLevel> PlayerLevels { get { return _md.PlayerLevel.OrderBy(l => l.Xp).ToList(); } }

        public int Level
        {
            get
            {
                var row = PlayerLevels.LastOrDefault(l => l.Xp <= Gamer.Xp);
                return row == null ? 1 : row.Level;
            }
        }

        PlayerLevel LevelRow
        {
            get { return PlayerLevels.LastOrDefault(l => l.Xp <= Gamer.Xp); }
        }

        public VIPLevel Vip
        {
            get { return _md.VIPLevel.OrderBy(v => v.Points).LastOrDefault(v => v.Points <= Gamer.VipPoints); }
        }

        public int MaxCampaignEnergy { get { var row = LevelRow; return row == null ? 30 : row.MaxEnergy; } }
        public int MaxArenaEnergy { get { var vip = Vip; return vip == null ? 5 : vip.MaxArenaEnergy; } }
        public int MaxSkillPoints { get { var vip = Vip; return vip == null ? KeyInt("max_skill_points", 10) : vip.MaxSkillPoints; } }
        public int MaxRobotLevel { get { var row = LevelRow; return row == null ? 10 : row.MaxRobotLevel; } }

        /// <summary>The caps and rates the client reads from GamerSync.</summary>
        public GamerSync Sync()
        {
            return new GamerSync
            {
                _id = GamerId,
                TacticsStates = new Dictionary<string, int>(),
                _maxEnergy = MaxCampaignEnergy,
                _maxBattleEnergy = MaxArenaEnergy,
                _maxSkillPoints = MaxSkillPoints,
                _skillPointRecoverRate = KeyInt("skill_point_recharge_time", 600),
                _giftCount = Gifts.Gifts.Count,
            };
        }

        /// <summary>
        /// Adds player XP; true when a level was gained, which refills the campaign energy to the
        /// new cap (at least) and adds arena energy.
        /// </summary>
        public bool AddPlayerXp(long xp)
        {
            if (xp <= 0)
                return false;
            int before = Level;
            Gamer.Xp += xp;
            int after = Level;
            if (after <= before)
                return false;
            var stats = Gamer.Stats;
            int energy = CampaignEnergy;
            stats.CampaignEnergy = Math.Max(energy, MaxCampaignEnergy);
            stats.LastCampaignEnergyRecoverTime = (int)Now;
            stats.ArenaEnergy = ArenaEnergy + KeyInt("arena_energy_recharged_by_player_level_up", 1) * (after - before);
            stats.LastArenaEnergyRecoverTime = (int)Now;
            return true;
        }

        public int RobotLevelOf(long xp)
        {
            var row = _md.RobotLevel.OrderBy(l => l.Xp).LastOrDefault(l => l.Xp <= xp);
            return Math.Min(row == null ? 1 : row.Level, MaxRobotLevel);
        }

        /// <summary>Robot XP stops at the start of the player's robot level cap.</summary>
        public long RobotXpCap
        {
            get
            {
                var cap = _md.RobotLevel.Where(l => l.Level <= MaxRobotLevel).OrderBy(l => l.Xp).LastOrDefault();
                var next = _md.RobotLevel.Where(l => l.Level > MaxRobotLevel).OrderBy(l => l.Xp).FirstOrDefault();
                return next != null ? next.Xp - 1 : (cap == null ? 0 : cap.Xp);
            }
        }

        public ResultRobot AddRobotXp(int familyId, long xp)
        {
            GamerRobot robot;
            if (!Gamer.RobotBodys.TryGetValue(familyId, out robot))
                return null;
            var result = new ResultRobot { Id = robot.RobotBodyId, FamilyId = familyId, Before = RobotStats(robot) };
            robot.Xp = Math.Min(robot.Xp + Math.Max(0, xp), Math.Max(robot.Xp, RobotXpCap));
            result.After = RobotStats(robot);
            result.isLevelUp = result.After.Level > result.Before.Level;
            return result;
        }

        ResultRobotStats RobotStats(GamerRobot robot)
        {
            Robot master;
            _md.Robot.TryGetValue(robot.RobotBodyId, out master);
            int level = RobotLevelOf(robot.Xp);
            int hp = master == null ? 0 : (int)(master.Hp + master.HpGrowth * (level - 1));
            return new ResultRobotStats { Level = level, LevelLimit = MaxRobotLevel, Xp = (int)robot.Xp, Hp = hp };
        }

        #endregion

        #region energy

        int Recovered(int stored, int lastAt, int max, int rate)
        {
            long now = Now;
            if (stored >= max || rate <= 0 || lastAt >= now)
                return stored;
            return (int)Math.Min(max, stored + (now - lastAt) / rate);
        }

        public int CampaignEnergy
        {
            get { var s = Gamer.Stats; return Recovered(s.CampaignEnergy, s.LastCampaignEnergyRecoverTime, MaxCampaignEnergy, KeyInt("campaign_energy_recharge_time", 300)); }
        }

        public int ArenaEnergy
        {
            get { var s = Gamer.Stats; return Recovered(s.ArenaEnergy, s.LastArenaEnergyRecoverTime, MaxArenaEnergy, KeyInt("arena_energy_recharge_time", 1800)); }
        }

        public int SkillPoints
        {
            get { var s = Gamer.Stats; return Recovered(s.SkillPoints, s.LastSkillPointRecoverTime, MaxSkillPoints, KeyInt("skill_point_recharge_time", 600)); }
        }

        /// <summary>
        /// Sets a counter to value, keeping the time already spent towards the next point while
        /// it stays below its cap.
        /// </summary>
        static void SetCounter(int stored, int lastAt, int max, int rate, int value, out int newStored, out int newLastAt)
        {
            long now = Now;
            if (stored >= max || rate <= 0 || lastAt >= now)
                newLastAt = (int)now;
            else
            {
                long points = (now - lastAt) / rate;
                newLastAt = stored + points >= max ? (int)now : (int)(lastAt + points * rate);
            }
            newStored = value;
        }

        public void SetCampaignEnergy(int value)
        {
            var s = Gamer.Stats;
            int stored, last;
            SetCounter(s.CampaignEnergy, s.LastCampaignEnergyRecoverTime, MaxCampaignEnergy, KeyInt("campaign_energy_recharge_time", 300), value, out stored, out last);
            s.CampaignEnergy = stored;
            s.LastCampaignEnergyRecoverTime = last;
        }

        public void SetArenaEnergy(int value)
        {
            var s = Gamer.Stats;
            int stored, last;
            SetCounter(s.ArenaEnergy, s.LastArenaEnergyRecoverTime, MaxArenaEnergy, KeyInt("arena_energy_recharge_time", 1800), value, out stored, out last);
            s.ArenaEnergy = stored;
            s.LastArenaEnergyRecoverTime = last;
        }

        public void SetSkillPoints(int value)
        {
            var s = Gamer.Stats;
            int stored, last;
            SetCounter(s.SkillPoints, s.LastSkillPointRecoverTime, MaxSkillPoints, KeyInt("skill_point_recharge_time", 600), value, out stored, out last);
            s.SkillPoints = stored;
            s.LastSkillPointRecoverTime = last;
        }

        public void SpendCampaignEnergy(int amount)
        {
            int energy = CampaignEnergy;
            if (energy < amount)
                throw ApiException.NotEnoughEnergy(string.Format("Needs {0} energy, has {1}", amount, energy));
            SetCampaignEnergy(energy - amount);
        }

        /// <summary>Registers the player in a league of an arena event, among the given number of participants.</summary>
        public void RegisterArena(int eventId, int leagueId, int participants)
        {
            Arena.Events[eventId.ToString()] = new ArenaRegistrationEvent { EventId = eventId, LeagueId = leagueId };
            if (!EventProgress.Events.ContainsKey(eventId.ToString()))
            {
                EventProgress.Events[eventId.ToString()] = new GamerEventProgressEvent
                {
                    LeagueId = leagueId, EventPoints = 0, DailyEventPoints = 0, HighestWinStreak = 0, WinStreak = 0, WinStreakExpiredAt = 0,
                    EpRewards = new int[0], CurrentRank = participants, CurrentParticipants = participants, BattleHistory = new BattleHistory[0],
                };
            }
        }

        public void SpendArenaEnergy(int amount)
        {
            int energy = ArenaEnergy;
            if (energy < amount)
                throw ApiException.NotEnoughEnergy(string.Format("Needs {0} battle energy, has {1}", amount, energy));
            SetArenaEnergy(energy - amount);
        }

        public void SpendSkillPoints(int amount)
        {
            int points = SkillPoints;
            if (points < amount)
                throw ApiException.NotEnoughEnergy(string.Format("Needs {0} skill points, has {1}", amount, points));
            SetSkillPoints(points - amount);
        }

        #endregion

        #region currencies and goods

        public int ItemCount(int itemId)
        {
            if (itemId == Ids.Credits)
                return Credits;
            GamerItem item;
            return Gamer.Items.TryGetValue(itemId.ToString(), out item) && item != null ? item.Quantity : 0;
        }

        public void AddItem(int itemId, int quantity)
        {
            if (itemId == Ids.Credits)
            {
                Credits += quantity;
                return;
            }
            GamerItem item;
            if (!Gamer.Items.TryGetValue(itemId.ToString(), out item) || item == null)
            {
                item = new GamerItem { ItemId = itemId, Quantity = 0 };
                Gamer.Items[itemId.ToString()] = item;
            }
            item.Quantity += quantity;
        }

        /// <summary>
        /// Pays in hard currency (the platform wallet) or in a soft currency item.
        /// </summary>
        public void Pay(Const.PaymentType payment, int currencyId, int price)
        {
            if (price <= 0)
                return;
            if (payment == Const.PaymentType.HardCurrency)
                currencyId = Ids.Credits;
            int balance = ItemCount(currencyId);
            if (balance < price)
                throw ApiException.NotEnoughCurrency(string.Format("Needs {0} of currency {1}, has {2}", price, currencyId, balance));
            AddItem(currencyId, -price);
        }

        /// <summary>The purchase counter of a cost pattern today, and the row that prices the next one.</summary>
        public CostPattern NextCost(int patternId, out int count)
        {
            CostCount cc;
            count = Gamer.costCount.TryGetValue(patternId.ToString(), out cc) ? cc.Count : 0;
            int next = count + 1;
            var rows = _md.CostPattern.Where(p => p.PatternId == patternId).OrderBy(p => p.Count).ToList();
            if (rows.Count == 0)
                return null;
            return rows.LastOrDefault(p => p.Count <= next) ?? rows[0];
        }

        /// <summary>
        /// Buys the next step of a cost pattern, within the daily limit the VIP level gives; the
        /// pattern's row tells the price and the quantity bought.
        /// </summary>
        public CostPattern BuyCostPattern(int patternId, int limit)
        {
            int count;
            var cost = NextCost(patternId, out count);
            if (cost == null)
                throw ApiException.NotFound("No cost pattern " + patternId);
            if (limit >= 0 && count >= limit)
                throw ApiException.LimitReached(string.Format("Bought {0} of pattern {1} today, the limit is {2}", count, patternId, limit));
            Pay(cost.Payment, cost.CurrencyId, cost.Cost);
            CostCount cc;
            if (!Gamer.costCount.TryGetValue(patternId.ToString(), out cc))
            {
                cc = new CostCount();
                Gamer.costCount[patternId.ToString()] = cc;
            }
            cc.Count = count + 1;
            cc.LastUpdateAt = Now;
            return cost;
        }

        static void AddCount(Dictionary<string, int> table, int id, int quantity)
        {
            int count;
            table.TryGetValue(id.ToString(), out count);
            table[id.ToString()] = count + quantity;
        }

        public static int Count(Dictionary<string, int> table, int id)
        {
            int count;
            return table.TryGetValue(id.ToString(), out count) ? count : 0;
        }

        public static void Take(Dictionary<string, int> table, int id, int quantity, string what)
        {
            int count = Count(table, id);
            if (count < quantity)
                throw ApiException.NotAllowed(string.Format("Needs {0} of {1} {2}, has {3}", quantity, what, id, count));
            table[id.ToString()] = count - quantity;
        }

        public GamerRobot AddRobot(Robot robot)
        {
            int slots = _md.CoreModuleAssignment.Count(a => a.FamilyId == robot.FamilyId && a.CoreVer == 1);
            var gamerRobot = new GamerRobot
            {
                RobotBodyId = robot.Id,
                ObtainedAt = (int)Now,
                CoreModuleIds = new int[Math.Max(slots, 0)],
                Xp = 0,
                OSVer = 1,
                BaseHP = robot.Hp,
                AiId = 0,
                Skills = new Dictionary<int, GamerRobotSkill>(),
            };
            foreach (var skill in _md.RobotSkill.Values.Where(s => s.FamilyId == robot.FamilyId))
                gamerRobot.Skills[skill.Slot] = new GamerRobotSkill { SkillId = skill.Id, Level = 1 };
            Gamer.RobotBodys[robot.FamilyId] = gamerRobot;
            return gamerRobot;
        }

        public GamerPilot AddPilot(Pilot pilot)
        {
            var gamerPilot = new GamerPilot { PilotId = pilot.Id, ObtainedAt = (int)Now, Skills = new Dictionary<string, GamerPilotSkill>() };
            foreach (var skill in _md.PilotSkill.Values.Where(s => s.FamilyId == pilot.FamilyId && s.ReqGrade <= pilot.Grade))
                gamerPilot.Skills[skill.Slot.ToString()] = new GamerPilotSkill { SkillId = skill.Id, Level = 1 };
            Gamer.Pilots[pilot.FamilyId] = gamerPilot;
            return gamerPilot;
        }

        /// <summary>
        /// Gives a product. A robot or pilot of a family already owned comes as half the modules
        /// that build it instead.
        /// </summary>
        public void Grant(int productType, int productId, int quantity)
        {
            switch ((Const.ProductType)productType)
            {
                case Const.ProductType.Robot:
                {
                    Robot robot;
                    if (!_md.Robot.TryGetValue(productId, out robot))
                        throw ApiException.NotFound("No robot " + productId);
                    for (int i = 0; i < quantity; i++)
                    {
                        if (Gamer.RobotBodys.ContainsKey(robot.FamilyId))
                            AddCount(Gamer.RobotModules, robot.ReqModule, Math.Max(1, robot.BuildModuleCount / 2));
                        else
                            AddRobot(robot);
                    }
                    break;
                }
                case Const.ProductType.Pilot:
                {
                    Pilot pilot;
                    if (!_md.Pilot.TryGetValue(productId, out pilot))
                        throw ApiException.NotFound("No pilot " + productId);
                    for (int i = 0; i < quantity; i++)
                    {
                        if (Gamer.Pilots.ContainsKey(pilot.FamilyId))
                            AddCount(Gamer.PilotModules, pilot.ReqModule, Math.Max(1, pilot.BuildModuleCount / 2));
                        else
                            AddPilot(pilot);
                    }
                    break;
                }
                case Const.ProductType.PilotModule: AddCount(Gamer.PilotModules, productId, quantity); break;
                case Const.ProductType.CoreModule: AddCount(Gamer.CoreModules, productId, quantity); break;
                case Const.ProductType.CoreSubmodule: AddCount(Gamer.CoreSubModules, productId, quantity); break;
                case Const.ProductType.RobotModule: AddCount(Gamer.RobotModules, productId, quantity); break;
                case Const.ProductType.Item: AddItem(productId, quantity); break;
                case Const.ProductType.ASC: Credits += quantity; break;
                case Const.ProductType.AI: AddCount(Gamer.Ais, productId, quantity); break;
                case Const.ProductType.AIChipModule: AddCount(Gamer.AiChipModules, productId, quantity); break;
                default: throw ApiException.BadRequest("Unknown product type " + productType);
            }
        }

        /// <summary>
        /// Gives the rows of a reward id (the ones marked not to repeat only when firstTime) and
        /// tells what was given.
        /// </summary>
        public List<ResultReward> GrantReward(int rewardId, bool firstTime)
        {
            var given = new List<ResultReward>();
            foreach (var row in MasterDataFactory.RewardsOf(_md, rewardId))
            {
                if (!row.Repeat && !firstTime)
                    continue;
                Grant(row.ProductType, row.ProductId, row.Quantity);
                given.Add(new ResultReward { RewardId = rewardId, ProductType = row.ProductType, ProductId = row.ProductId, Quantity = row.Quantity });
            }
            return given;
        }

        /// <summary>Counts towards the missions of a type (lifetime and daily).</summary>
        public void CountMission(int type, int parameter, int amount)
        {
            foreach (var stats in new[] { Gamer.MissionLifeTimeStats, Gamer.MissionDailyStats })
            {
                Dictionary<int, int> byParameter;
                if (!stats.TryGetValue(type, out byParameter))
                {
                    byParameter = new Dictionary<int, int>();
                    stats[type] = byParameter;
                }
                int count;
                byParameter.TryGetValue(parameter, out count);
                byParameter[parameter] = count + amount;
            }
        }

        #endregion

        #region gifts

        public Gift AddGift(int productType, int productId, int quantity, string message)
        {
            long now = Now;
            var gift = new Gift
            {
                Id = _nextGiftId++,
                Type = productType,
                Value = productId,
                Quantity = quantity,
                Msg = message,
                ReceivedAt = (int)now,
                ExpireAt = (int)(now + 30L * 86400),
                ExtraResults = new ExtraResult[0],
            };
            Gifts.Gifts[gift.Id.ToString()] = gift;
            Gifts.UpdatedAt = (int)now;
            return gift;
        }

        /// <summary>Drops the gifts past their expiry.</summary>
        public void ExpireGifts()
        {
            long now = Now;
            foreach (var key in Gifts.Gifts.Where(g => g.Value.ExpireAt != 0 && g.Value.ExpireAt <= now).Select(g => g.Key).ToList())
                Gifts.Gifts.Remove(key);
        }

        /// <summary>
        /// Gives a gift's contents and takes it out of the inbox; the claimed gift carries what the
        /// claim did, as the extra results the client shows.
        /// </summary>
        public Gift ClaimGift(Gift gift)
        {
            int before = gift.Type == (int)Const.ProductType.Item ? ItemCount(gift.Value) : 0;
            Grant(gift.Type, gift.Value, gift.Quantity);
            Gifts.Gifts.Remove(gift.Id.ToString());
            Gifts.UpdatedAt = (int)Now;
            var extra = new ExtraResult();
            if (gift.Type == (int)Const.ProductType.Item)
                extra.Contents = new JObject { { "type", "item" }, { "itemId", gift.Value }, { "baseValue", before }, { "earnValue", gift.Quantity }, { "resultValue", ItemCount(gift.Value) } };
            else
                extra.Contents = new JObject { { "type", "product" }, { "productType", gift.Type }, { "productId", gift.Value }, { "quantity", gift.Quantity } };
            typeof(ExtraResult).GetProperty("type", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(extra, gift.Type);
            gift.ExtraResults = new[] { extra };
            return gift;
        }

        #endregion
    }
}
