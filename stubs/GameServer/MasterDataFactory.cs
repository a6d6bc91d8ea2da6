// Stand-in for the game server: the small master data set it serves, built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BridaFen.Robocon.Domain.Model;
using Thrift;
using ThriftMasterData;

namespace GameServer
{
    /// <summary>
    /// The ids the server's own rules use.
    /// </summary>
    public static class Ids
    {
        public const int Cash = 71201;            // soft currency (Gamer.Cash)
        public const int Credits = 71101;         // hard currency, held by the platform wallet
        public const int GachaTicket = 71301;
        public const int XpChip = 72001;          // robot XP consumable ("XP boost")
        public const int CampaignEnergyDrink = 73001;
        public const int ArenaEnergyDrink = 73002;

        public const int StoreRefreshPattern = 1;
        public const int SurvivalResetPattern = 2;
        public const int StageClearResetPattern = 3;
        public const int CampaignEnergyPattern = 4;
        public const int ArenaEnergyPattern = 5;
        public const int SkillPointPattern = 6;
        public const int CashPattern = 7;

        public const int LoginBonusCampaign = 1;

        /// <summary>Mission (Achievement) types counted by the server.</summary>
        public const int MissionStageClear = 1;
        public const int MissionGachaDraw = 2;
        public const int MissionStorePurchase = 3;
        public const int MissionSkillLevelUp = 4;
        public const int MissionAllDaily = 99;
    }

    /// <summary>
    /// Three robot families (two grades each) and an enemy drone, four pilot families (the
    /// fourth not the starting player's), their skills, one campaign world of two regions with
    /// three stages each (waves of enemies), a survival zone, two AI chips, player, robot, skill and VIP levels,
    /// a gacha with its bucket and offers, a parts store, items, cost patterns, missions, a login bonus, news and loading tips, and the
    /// KeyValue rows the game reads. Every table is present, the ones the set doesn't use empty.
    /// </summary>
    public static class MasterDataFactory
    {
        public const int Version = 1;
        public const int AssetVersion = 1;

        public static MasterData Build()
        {
            var md = new MasterData();
            md.Version = Version;
            // Every table present, so that the game finds an empty one rather than null.
            foreach (var property in typeof(MasterData).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !property.PropertyType.IsGenericType || property.GetIndexParameters().Length > 0)
                    continue;
                var definition = property.PropertyType.GetGenericTypeDefinition();
                if (definition == typeof(List<>) || definition == typeof(Dictionary<,>))
                    property.SetValue(md, Activator.CreateInstance(property.PropertyType));
            }

            KeyValues(md);
            Items(md);
            Catalogue(md);
            Robots(md);
            Pilots(md);
            Campaign(md);
            DailyModes(md);
            Survival(md);
            Arena(md);
            Levels(md);
            Gacha(md);
            Stores(md);
            CostPatterns(md);
            Missions(md);
            DailyBonus(md);
            Tutorial(md);
            Misc(md);
            return md;
        }

        public static byte[] Serialize(MasterData md)
        {
            byte[] bytes;
            var error = ThriftUtility.Save(md, "client_master.bin", out bytes, ThriftUtility.SecureMode.None);
            if (error != null)
                throw new InvalidOperationException(error);
            return bytes;
        }

        static void KeyValues(MasterData md)
        {
            var values = new Dictionary<string, string>
            {
                { "assetVersion", AssetVersion.ToString() },
                { "utc_day_start", "0" },
                { "campaign_energy_recharge_time", "300" },
                { "arena_energy_recharge_time", "1800" },
                { "arena_energy_recharged_by_player_level_up", "1" },
                { "arena_energy_boost", "1" },
                { "max_max_campaign_energy", "999" },
                { "max_max_arena_energy", "99" },
                { "campaign_energy_recharge_cost_pattern", Ids.CampaignEnergyPattern.ToString() },
                { "arena_energy_recharge_cost_pattern", Ids.ArenaEnergyPattern.ToString() },
                { "skill_point_recharge_cost_pattern", Ids.SkillPointPattern.ToString() },
                { "cash_purchase_cost_pattern", Ids.CashPattern.ToString() },
                { "stage_clear_limit_reset_cost_pattern", Ids.StageClearResetPattern.ToString() },
                { "survival_zone_reset_cost_pattern", Ids.SurvivalResetPattern.ToString() },
                { "robot_max_level", "40" },
                { "arena_unlock_lvl", "10" },
                { "filter_robot_num", "5" },
                { "max_ai_chip", "99" },
                { "gacha_timezone_offset", "0" },
                { "initial_skill_gauge_3", "30" },
                { "chat_production_app_id", "local-chat" },
                { "chat_production_channel_id", "global" },
                { "chat_sandbox_app_id", "local-chat" },
                { "chat_sandbox_channel_id", "global" },
                // Battle tuning.
                { "base_hit_rate", "0.9" }, { "add_hit_rate", "0.01" }, { "min_hit_rate", "0.5" }, { "max_hit_rate", "1" },
                { "attack_base_hit_rate", "0.9" }, { "attack_add_hit_rate", "0.01" },
                { "skill_base_hit_rate", "1" }, { "skill_add_hit_rate", "0" },
                { "base_counter_attack_rate", "0.1" }, { "add_counter_attack_rate", "0.01" }, { "max_counter_attack_rate", "0.5" },
                { "min_damage", "1" }, { "min_damage_rand", "0.9" }, { "max_damage_rand", "1.1" },
                { "combo_mult", "1.1" }, { "combo_org_match_mult", "1.2" }, { "combo_affinity_match_mult", "1.2" },
                { "affinity_bonus", "1.25" }, { "affinity_penalty", "0.8" }, { "agi_avg", "100" },
                { "animation_safe_timeout", "0.5" }, { "animation_max_timeout", "1" },
                // A squad's strength (the edit deck's total, the auto squads' order): an attack's weight and a health's.
                { "atk_weight", "1" }, { "hp_weight", "0.1" }, { "exp_def_num", "5" },
                // Rules of the stand-in itself.
                { "skill_point_recharge_time", "600" },
                { "max_skill_points", "10" },
                { "gacha_free_cooldown", "86400" },
                { "player_xp_per_energy", "10" },
                { "robot_xp_per_energy", "20" },
                // Home's support entry and the rating prompt (after stage 1, and after a draw paid in credits).
                { "support_URL", "https://support.example/robocon" },
                // The store page of a newer binary (a 412's, and the force-update popup's own).
                { "android_appstore_url", "market://details?id=com.bridafen.west.bot" },
                { "rating_stage_ids", "[1]" },
                { "rating_gacha_enabled", "true" },
                { "rating_title", "Enjoying Robocon?" },
                { "rating_message", "Rate the game in the store." },
            };
            foreach (var pair in values)
                md.KeyValue[pair.Key] = new KeyValue { Value = pair.Value };
        }

        static void Items(MasterData md)
        {
            Add(md.Item, new Item { Id = Ids.Credits, Name = "Credits", Type = "currency", SmallIconString = "credits_s", LargeIconString = "credits_l", Value = 1, HasStore = true });
            Add(md.Item, new Item { Id = Ids.Cash, Name = "Cash", Type = "currency", SmallIconString = "cash_s", LargeIconString = "cash_l", Value = 1, HasStore = true });
            Add(md.Item, new Item { Id = Ids.GachaTicket, Name = "Recruit Ticket", Type = "ticket", SmallIconString = "ticket_s", LargeIconString = "ticket_l", Value = 1, HasStore = false });
            Add(md.Item, new Item { Id = Ids.XpChip, Name = "XP Chip", Type = "XP boost", SmallIconString = "xpchip_s", LargeIconString = "xpchip_l", Value = 100, HasStore = true });
            Add(md.Item, new Item { Id = Ids.CampaignEnergyDrink, Name = "Energy Cell", Type = "Campaign energy", SmallIconString = "energy_s", LargeIconString = "energy_l", Value = 10, HasStore = true });
            Add(md.Item, new Item { Id = Ids.ArenaEnergyDrink, Name = "Battle Cell", Type = "Arena energy", SmallIconString = "battle_s", LargeIconString = "battle_l", Value = 2, HasStore = true });
        }

        static void Add(Dictionary<int, Item> table, Item item) { table[item.Id] = item; }

        static void Catalogue(MasterData md)
        {
            md.Manufacturer[1] = new Manufacturer { Id = 1, Name = "Brida Works" };
            md.Manufacturer[2] = new Manufacturer { Id = 2, Name = "Fen Heavy Industries" };
            md.Organization[1] = new Organization { Id = 1, Name = "Vanguard", Icon = "org_vanguard", ManufactId = 1 };
            md.Organization[2] = new Organization { Id = 2, Name = "Outriders", Icon = "org_outriders", ManufactId = 2 };
            md.Race[1] = new Race { Id = 1, Name = "Human", Icon = "race_human" };
            md.Race[2] = new Race { Id = 2, Name = "Cyborg", Icon = "race_cyborg" };
            md.Race[3] = new Race { Id = 3, Name = "Psychic", Icon = "race_psychic" };
            // Affinity ids index the affinity matrix, so they run from 0.
            md.Affinity.Add(new Affinity { Id = 0, Mults = new List<double> { 1.0, 1.25, 0.8 } });
            md.Affinity.Add(new Affinity { Id = 1, Mults = new List<double> { 0.8, 1.0, 1.25 } });
            md.Affinity.Add(new Affinity { Id = 2, Mults = new List<double> { 1.25, 0.8, 1.0 } });
            for (int g = 1; g <= 3; g++)
            {
                md.RobotGrade[g] = new RobotGrade { Id = g, Name = new[] { "", "C", "B", "A" }[g] };
                md.PilotGrade[g] = new PilotGrade { Id = g, Name = new[] { "", "C", "B", "A" }[g] };
            }
            md.RobotClass[1] = new RobotClass { Id = 1, Name = "Assault" };
            md.RobotClass[2] = new RobotClass { Id = 2, Name = "Sniper" };
            md.RobotClass[3] = new RobotClass { Id = 3, Name = "Guardian" };
            md.CoreVersion[1] = new CoreVersion { Cost = 0, Display = "1.0" };
            md.CoreVersion[2] = new CoreVersion { Cost = 2000, Display = "2.0" };
            md.CoreVersion[3] = new CoreVersion { Cost = 5000, Display = "3.0" };
            md.CoreModule[501] = new CoreModule { Id = 501, Grade = 1, Icon = "core_servo", Amount = 1, Cost = 200, IsCraftable = false, MinRobotLevel = 1, SourceCoreModules = new List<int>(), SourceCoreSubmodule = 0 };
            md.CoreModule[502] = new CoreModule { Id = 502, Grade = 1, Icon = "core_capacitor", Amount = 1, Cost = 200, IsCraftable = false, MinRobotLevel = 1, SourceCoreModules = new List<int>(), SourceCoreSubmodule = 0 };
            md.CoreModule[503] = new CoreModule { Id = 503, Grade = 2, Icon = "core_reactor", Amount = 1, Cost = 500, IsCraftable = true, MinRobotLevel = 5, SourceCoreModules = new List<int> { 501, 502 }, SourceCoreSubmodule = 0 };
            // AI chips, each made from chip modules (and the first's buff on defense, the second's on dash melee).
            md.AIChipModule[601] = new AIChipModule { Id = 601 };
            md.AIChipModule[602] = new AIChipModule { Id = 602 };
            // where a chip module is gotten (a product's go-to row): a stage that drops it
            md.ProductGoTo.Add(new ProductGoTo { Id = 1, ProductType = (int)Const.ProductType.AIChipModule, ProductId = 601, DestType = (int)Const.ProductGoToDestType.Stage, DestId = 3, DestComment = "Stage 3 drops it", CanBeGottenTo = true, IsActive = true });
            md.AIChip[701] = new AIChip { Id = 701, Name = "Guard Logic", Icon = "ai_guard", Prefab = "ai_guard", Range = "Short", PrimaryTarget = "Nearest", DefenseRate = 0, DefenseBuff = 10, DashMeleeBuff = 0, BulletSpeedBuff = 0, SourceAiChip = 0, SourceAiChipModules = new List<int> { 601 }, AiChipModuleAmounts = new List<int> { 2 } };
            md.AIChip[702] = new AIChip { Id = 702, Name = "Rush Logic", Icon = "ai_rush", Prefab = "ai_rush", Range = "Long", PrimaryTarget = "Weakest", DefenseRate = 0, DefenseBuff = 0, DashMeleeBuff = 5, BulletSpeedBuff = 0, SourceAiChip = 0, SourceAiChipModules = new List<int> { 601, 602 }, AiChipModuleAmounts = new List<int> { 1, 2 } };
            md.GridPattern[2] = new GridPattern { Grids = "0,0;1,0;0,1;-1,0;0,-1;1,-1;-1,1" };
            md.Strategy[1] = new Strategy { Id = 1, Name = "Balanced", ForPlayer = true, CriteriaTypes = new List<int> { 1 }, MetricTypes = new List<int> { 1 } };
            // A hit of an attack of 100 (10 more a level), and the pilots' Battle Focus: the attack up by a fifth for the battle.
            md.SkillEffect[1] = new SkillEffect { Id = 1, Type = 1, Arguments = "atk: 100, grwatk: 10", FxPreset = "fx_hit" };
            md.SkillEffect[2] = new SkillEffect { Id = 2, Type = 6, Arguments = "AtkPct: 0.2, dur: -1", FxPreset = "fx_buff" };
            md.Battlefield[1] = new Battlefield { Id = 1, BattlefieldName = "bf_plains", Environment = 1 };
            md.Environment[1] = new ThriftMasterData.Environment { CellPrefab = "cell_grass", EnvironmentName = "Plains" };
            md.DeckLimit[1] = new DeckLimit { Desc = "Any robot", FilterName = "all" };
            md.LoadingTips[1] = new LoadingTips { Id = 1, Message = "Upgrade your robots with parts from the store." };
            md.LoadingTips[2] = new LoadingTips { Id = 2, Message = "Clear a stage with no losses for three stars." };
            md.Banner.Add(new Banner { Filepath = "home_recruit" });
            // Live from the start with no end: an announcement, and an article of the news list only.
            md.News[1] = new News { Id = 1, Title = "Welcome, pilot", Message = "The first sector is open.", Image = "news_welcome", Announcement = true, AnnouncementDisplayOrder = 1, NewsList = true, StartAt = 0 };
            md.News[2] = new News { Id = 2, Title = "Arena season", Message = "The arena's first league opens at level 10.", Image = "news_arena", Announcement = false, NewsList = true, StartAt = 0 };
            md.FeatureUnlocks.Add(new FeatureUnlocks { Feature = "gacha", DisplayName = "Recruit", PlayerLevel = 1, VipLevel = 0 });
            md.FeatureUnlocks.Add(new FeatureUnlocks { Feature = "store", DisplayName = "Store", PlayerLevel = 1, VipLevel = 0 });
            md.FeatureUnlocks.Add(new FeatureUnlocks { Feature = "survival", DisplayName = "Survival", PlayerLevel = 3, VipLevel = 0 });
            md.FeatureUnlocks.Add(new FeatureUnlocks { Feature = "arena", DisplayName = "Arena", PlayerLevel = 10, VipLevel = 0 });
        }

        /// <summary>Robot id of a family's grade: family 1 grade 2 is robot 102.</summary>
        public static int RobotId(int family, int grade) { return family * 100 + grade; }

        static void Robots(MasterData md)
        {
            string[] names = { "", "Striker", "Longshot", "Bulwark" };
            string[] skillNames = { "", "Piston Strike", "Rail Shot", "Shield Wall" };
            for (int family = 1; family <= 3; family++)
            {
                md.RobotModule[1000 + family] = new RobotModule { Id = 1000 + family, FamilyId = family, Name = names[family] + " Parts", Description = "Parts to build and upgrade " + names[family] };
                for (int grade = 1; grade <= 2; grade++)
                {
                    var robot = NewRobot(RobotId(family, grade), family, grade, names[family] + (grade == 2 ? " II" : ""));
                    robot.Clazz = family;
                    robot.AffinityId = family - 1;
                    robot.ManufactId = family == 2 ? 2 : 1;
                    robot.AttackRange = family == 2 ? 4 : 1;
                    robot.ReqModule = 1000 + family;
                    robot.BuildModuleCount = 10;
                    robot.UpgradeModuleCount = 20;
                    robot.NextGradeCost = grade == 1 ? 1000 : 0;
                    robot.UpgradeInto = grade == 1 ? RobotId(family, 2) : 0;
                    md.Robot[robot.Id] = robot;
                }
                md.Skill[family] = new Skill { Id = family, Name = skillNames[family], Desc = skillNames[family], DescShort = skillNames[family], IconName = "skill_" + family, FxPreset = "fx_skill", ProjectileFxPreset = "", ProjectilePrefab = "", ProjectileType = 0, PrimaryEffect = 0, IsIntangible = false, SkillEffects = new List<int> { 1 } };
                // A skill's gauge fills a point on each of the robot's turns: the normal skill hits an enemy in range, the
                // super one (from core 2) every enemy around the robot.
                md.RobotSkill[family * 10 + 1] = new RobotSkill { Id = family * 10 + 1, FamilyId = family, Slot = 1, SkillId = family, LevelPattern = 1, ReqCoreVer = 1, Gauge = 4, Range = 3, TargetType = 6, GridPatternId = 0, Animation = "skill", AnimationVariant = 0, HexIcon = "hex_skill", RotateIcon = false };
                md.RobotSkill[family * 10 + 2] = new RobotSkill { Id = family * 10 + 2, FamilyId = family, Slot = 2, SkillId = 4, LevelPattern = 1, ReqCoreVer = 2, Gauge = 8, Range = 2, TargetType = 8, GridPatternId = 2, Animation = "super", AnimationVariant = 0, HexIcon = "hex_super", RotateIcon = false };
                for (int slot = 1; slot <= 3; slot++)
                    md.CoreModuleAssignment.Add(new CoreModuleAssignment { FamilyId = family, CoreVer = 1, Slot = slot, CoreModule = slot == 3 ? 503 : 500 + slot });
                for (int slot = 1; slot <= 3; slot++)
                    md.CoreModuleAssignment.Add(new CoreModuleAssignment { FamilyId = family, CoreVer = 2, Slot = slot, CoreModule = 503 });
            }
            md.Skill[4] = new Skill { Id = 4, Name = "Overdrive", Desc = "Overdrive", DescShort = "Overdrive", IconName = "skill_4", FxPreset = "fx_skill", ProjectileFxPreset = "", ProjectilePrefab = "", PrimaryEffect = 0, SkillEffects = new List<int> { 1 } };
            md.Skill[5] = new Skill { Id = 5, Name = "Battle Focus", Desc = "Battle Focus", DescShort = "Focus", IconName = "skill_5", FxPreset = "fx_buff", ProjectileFxPreset = "", ProjectilePrefab = "", PrimaryEffect = 0, SkillEffects = new List<int> { 2 } };

            // The enemy drone, weaker than the player's robots.
            var drone = NewRobot(RobotId(9, 1), 9, 1, "Drone");
            drone.Hp = 100;
            drone.Attack = 40;
            drone.EnemyOnly = true;
            drone.Clazz = 1;
            drone.ManufactId = 2;
            drone.AttackRange = 1;
            md.Robot[drone.Id] = drone;
            // The drone's skill costs 3: the opponents' AI plays a skill by its strategy's odds for the gauge held
            // (0, 0.5, 0.75 and 1 for a gauge of 0 to 3, and round again from 4), so a full gauge of 3 always plays it.
            md.RobotSkill[91] = new RobotSkill { Id = 91, FamilyId = 9, Slot = 1, SkillId = 1, LevelPattern = 1, ReqCoreVer = 1, Gauge = 3, Range = 2, TargetType = 6, GridPatternId = 0, Animation = "skill", HexIcon = "hex_skill" };
        }

        static Robot NewRobot(int id, int family, int grade, string name)
        {
            double g = 1 + 0.25 * (grade - 1);
            return new Robot
            {
                Id = id, FamilyId = family, Grade = grade, Name = name, Description = name,
                Prefab = "robot_" + family, RefAnimal = "", Hp = (int)(500 * g), HpGrowth = 25, Attack = 60 * g, AttackGrowth = 3,
                Defense = 30 * g, DefenseGrowth = 2, Agility = 100, Shield = 0, CriticalRate = 0.05, CriticalMultiplier = 1.5,
                Mobility = 3, ViewRange = 6, NumLegs = 2, Flying = false, InitSkillGauge = 0, EnemyOnly = false,
                AttackFXPreset = "fx_attack", AttackImpactFXPreset = "fx_impact", MeleeProjectileFXPreset = "", MeleeProjectilePrefab = "",
                RangedProjectileFXPreset = "", RangedProjectilePrefab = "bullet",
            };
        }

        /// <summary>Pilot id of a family's grade: family 1 grade 2 is pilot 12.</summary>
        public static int PilotId(int family, int grade) { return family * 10 + grade; }

        static void Pilots(MasterData md)
        {
            // Eve is recruited from her dossiers alone: no draw or reward gives her.
            string[] names = { "", "Aya", "Bram", "Cole", "Dana", "Eve" };
            for (int family = 1; family <= 5; family++)
            {
                md.PilotModule[2000 + family] = new PilotModule { Id = 2000 + family, FamilyId = family, Name = names[family] + " Dossier", Description = "Records to recruit and promote " + names[family] };
                for (int grade = 1; grade <= 2; grade++)
                {
                    double g = 1 + 0.25 * (grade - 1);
                    var pilot = new Pilot
                    {
                        Id = PilotId(family, grade), FamilyId = family, Grade = grade, Name = names[family], Description = names[family],
                        CatchPhrase = "Ready.", ComboDesc = "", Atk = 0.15 * g, Defense = 0.3 * g, Hp = 0.1 * g, Agility = 0.1,
                        OrgId = family == 2 ? 2 : 1, RaceId = family, DefaultStrategy = 1, ReqModule = 2000 + family,
                        BuildModuleCount = 10, UpgradeModuleCount = 20, NextGradeCost = grade == 1 ? 1000 : 0,
                        UpgradeInto = grade == 1 ? PilotId(family, 2) : 0,
                    };
                    md.Pilot[pilot.Id] = pilot;
                }
                md.PilotSkill[family * 10 + 1] = new PilotSkill { Id = family * 10 + 1, FamilyId = family, Slot = 1, SkillId = 5, LevelPattern = 2, ReqGrade = 1, ActivationType = 1, ActivationLimit = 1, TargetType = 1, PilotPhrase = "Focus!", Probabilities = new List<double> { 1.0 } };
            }
        }

        static void Campaign(MasterData md)
        {
            md.World[1] = new World { Id = 1, Name = "Sector One", ModeId = 0, Realm = 1, UnlockLevel = 1, UnlockedBy = new List<int>() };
            md.Region[1] = new Region { Id = 1, WorldId = 1, Name = "Outskirts", RegionName = "Outskirts", Title = "NORMAL", UnlockLevel = 1, DeckId = 0, BegCutin = 0, EndCutin = 0, IsCoreModuleIgnored = false };
            md.Region[2] = new Region { Id = 2, WorldId = 1, Name = "Foundry", RegionName = "Foundry", Title = "NORMAL", UnlockLevel = 2, DeckId = 0, BegCutin = 0, EndCutin = 0, IsCoreModuleIgnored = false };
            for (int id = 1; id <= 6; id++)
            {
                int region = id <= 3 ? 1 : 2;
                // Stage 1 may be cleared 5 times a day, the others without a limit.
                md.Stage[id] = new Stage
                {
                    Id = id, WorldId = 1, RegionId = region, ModeId = 0, Name = "Stage " + region + "-" + ((id - 1) % 3 + 1), Desc = "",
                    EnergyCost = 6, EnvironmentId = 1, MapIcon = "stage_" + id, RequiredProgress = true, RewardId = 100 + id,
                    UnlockLevel = 1, UnlockedBy = id == 1 ? new List<int>() : new List<int> { id - 1 }, ClearLimit = id == 1 ? 5 : 0,
                };
                int waves = id % 3 == 0 ? 2 : 1;
                for (int w = 1; w <= waves; w++)
                {
                    long waveId = id * 10 + w;
                    md.Wave[waveId] = new Wave { Id = waveId, StageId = id, RegionId = region, WorldId = 1, Battlefield = 1, BattleBgImageId = 1, TimeLimit = 180, HasHQ = false, IsGoal = w == waves, Music = "battle", BegCutin = 0, EndCutin = 0 };
                    int enemies = 1 + (id + w) % 3;
                    for (int e = 1; e <= enemies; e++)
                    {
                        long enemyId = waveId * 10 + e;
                        bool boss = w == waves && e == enemies && id % 3 == 0;
                        md.WaveEnemy[enemyId] = new WaveEnemy { Id = enemyId, WaveId = waveId, RobotId = boss ? RobotId(1 + id % 3, 1) : RobotId(9, 1), RobotBodyLevel = id + w, OsVer = 1, IsBoss = boss, AiChipId = 0, SkillLevels = boss ? new List<int> { 1, 1 } : new List<int> { 1 } };
                    }
                }
                // Cash on every clear, parts on the first.
                md.Reward.Add(new Reward { RewardId = 100 + id, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 100 * id, Repeat = true, ElementName = "" });
                md.Reward.Add(new Reward { RewardId = 100 + id, ProductType = (int)Const.ProductType.RobotModule, ProductId = 1000 + ((id - 1) % 3) + 1, Quantity = 5, Repeat = false, ElementName = "" });
                md.Reward.Add(new Reward { RewardId = 100 + id, ProductType = (int)Const.ProductType.PilotModule, ProductId = 2000 + ((id - 1) % 3) + 1, Quantity = 3, Repeat = false, ElementName = "" });
            }
            // The third stage's every clear gives an AI chip module too.
            md.Reward.Add(new Reward { RewardId = 103, ProductType = (int)Const.ProductType.AIChipModule, ProductId = 601, Quantity = 1, Repeat = true, ElementName = "" });
            md.StageSecretStore[1] = new StageSecretStore { Id = 1, StageId = 3, StoreId = 2, Rate = 0.2 };
        }

        /// <summary>
        /// Two daily modes, each a world of its own (its stages' mode): Scrap Run, open to every
        /// level, three clears a day of its one stage (a wave of one drone, parts and, once, core modules), an hour apart; Titan Hunt, whose world
        /// opens at level 15, one clear a day of its one stage (a wave of one titan, parts).
        /// </summary>
        static void DailyModes(MasterData md)
        {
            md.DailyMode[1] = new DailyMode { Id = 1, Name = "Scrap Run", Description = "Salvage parts from the scrapyard.", Affinity = "", ClearLimit = 3, CoolDownTime = 3600, CostPatternId = Ids.StageClearResetPattern, WorldId = 2, IsActive = true, ImagePath = "scrap_run", InfoUrl = "https://support.example/robocon/scrap-run" };
            md.DailyMode[2] = new DailyMode { Id = 2, Name = "Titan Hunt", Description = "One titan, one chance a day.", Affinity = "", ClearLimit = 1, CoolDownTime = 0, CostPatternId = Ids.StageClearResetPattern, WorldId = 3, IsActive = true, ImagePath = "titan_hunt", InfoUrl = "https://support.example/robocon/titan-hunt" };
            // (not the story's realm, 1, whose worlds the story map's next arrow and its badge walk)
            md.World[2] = new World { Id = 2, Name = "Scrapyard", ModeId = 1, Realm = 2, UnlockLevel = 1, UnlockedBy = new List<int>() };
            md.World[3] = new World { Id = 3, Name = "Titan Lair", ModeId = 2, Realm = 2, UnlockLevel = 15, UnlockedBy = new List<int>() };
            md.Region[3] = new Region { Id = 3, WorldId = 2, Name = "Scrapyard", RegionName = "-", Title = "NORMAL", UnlockLevel = 1, DeckId = 0, BegCutin = 0, EndCutin = 0, IsCoreModuleIgnored = false };
            md.Stage[7] = new Stage
            {
                Id = 7, WorldId = 2, RegionId = 3, ModeId = 1, Name = "Scrap Run", Desc = "", EnergyCost = 6, EnvironmentId = 1, MapIcon = "stage_7",
                RequiredProgress = false, RewardId = 107, UnlockLevel = 1, UnlockedBy = new List<int>(), ClearLimit = 0,
            };
            md.Wave[71] = new Wave { Id = 71, StageId = 7, RegionId = 3, WorldId = 2, Battlefield = 1, BattleBgImageId = 1, TimeLimit = 180, HasHQ = false, IsGoal = true, Music = "battle", BegCutin = 0, EndCutin = 0 };
            md.WaveEnemy[711] = new WaveEnemy { Id = 711, WaveId = 71, RobotId = RobotId(9, 1), RobotBodyLevel = 1, OsVer = 1, IsBoss = false, AiChipId = 0, SkillLevels = new List<int> { 1 } };
            md.Reward.Add(new Reward { RewardId = 107, ProductType = (int)Const.ProductType.RobotModule, ProductId = 1001, Quantity = 2, Repeat = true, ElementName = "" });
            // Its first clear salvages what one robot's core slots ask: a servo and a capacitor to fit, and one of each to
            // craft the reactor.
            md.Reward.Add(new Reward { RewardId = 107, ProductType = (int)Const.ProductType.CoreModule, ProductId = 501, Quantity = 2, Repeat = false, ElementName = "" });
            md.Reward.Add(new Reward { RewardId = 107, ProductType = (int)Const.ProductType.CoreModule, ProductId = 502, Quantity = 2, Repeat = false, ElementName = "" });
            // Titan Hunt's one stage: a wave of one titan (a boss Bulwark II), Bulwark's parts on every clear.
            md.Region[4] = new Region { Id = 4, WorldId = 3, Name = "Titan Lair", RegionName = "-", Title = "NORMAL", UnlockLevel = 15, DeckId = 0, BegCutin = 0, EndCutin = 0, IsCoreModuleIgnored = false };
            md.Stage[8] = new Stage
            {
                Id = 8, WorldId = 3, RegionId = 4, ModeId = 2, Name = "Titan Hunt", Desc = "", EnergyCost = 6, EnvironmentId = 1, MapIcon = "stage_8",
                RequiredProgress = false, RewardId = 108, UnlockLevel = 15, UnlockedBy = new List<int>(), ClearLimit = 0,
            };
            md.Wave[81] = new Wave { Id = 81, StageId = 8, RegionId = 4, WorldId = 3, Battlefield = 1, BattleBgImageId = 1, TimeLimit = 180, HasHQ = false, IsGoal = true, Music = "battle", BegCutin = 0, EndCutin = 0 };
            md.WaveEnemy[811] = new WaveEnemy { Id = 811, WaveId = 81, RobotId = RobotId(3, 2), RobotBodyLevel = 1, OsVer = 1, IsBoss = true, AiChipId = 0, SkillLevels = new List<int> { 1, 1 } };
            md.Reward.Add(new Reward { RewardId = 108, ProductType = (int)Const.ProductType.RobotModule, ProductId = 1003, Quantity = 5, Repeat = true, ElementName = "" });
        }

        static void Survival(MasterData md)
        {
            md.SurvivalRegion[1] = new SurvivalRegion { Id = 1, Name = "Proving Grounds", MinPlayerLevel = 3, DeckLimitId = 1, StageIds = new List<int> { 1, 2, 3 } };
            for (int id = 1; id <= 3; id++)
                md.SurvivalStage[id] = new SurvivalStage { Id = id, Name = "Round " + id, BattlefieldId = 1, EnvironmentId = 1 };
        }

        /// <summary>One arena event, running from a day before the server started for 30 days, with a league from the arena's level (10) and one from level 15.</summary>
        static void Arena(MasterData md)
        {
            long now = Player.Now;
            // (the levels that a league takes light the arena's badge for a player not registered yet: from the arena's own level, arena_unlock_lvl, up to the top level)
            md.Event[1] = new Event { Id = 1, IsActive = true, StartAt = (int)(now - 86400), EndAt = (int)(now + 30 * 86400), TopImage = "arena_1" };
            md.ArenaLeague[1] = new ArenaLeague { LeagueId = 1, EventId = 1, Name = "Bronze", Icon = "league_1", Battlefield = 1, MinPlayerLevel = 10, MaxPlayerLevel = 20, MaxWinStreak = 5, SkillGauge = 0, Music = "arena" };
            // A league for the higher levels, whose board holds the rivals only.
            md.ArenaLeague[2] = new ArenaLeague { LeagueId = 2, EventId = 1, Name = "Silver", Icon = "league_2", Battlefield = 1, MinPlayerLevel = 15, MaxPlayerLevel = 20, MaxWinStreak = 5, SkillGauge = 0, Music = "arena" };
            // Each league's event point rewards (a first win reaches the first), the leaderboard's rewards by
            // rank and a row for each win streak up to the league's most.
            for (int league = 1, id = 1; league <= 2; league++, id += 2)
            {
                md.EpRewards[id] = new EpRewards { Id = id, EventId = 1, LeagueId = league, EpThreshold = 10, RewardId = 401 };
                md.EpRewards[id + 1] = new EpRewards { Id = id + 1, EventId = 1, LeagueId = league, EpThreshold = 100, RewardId = 402 };
                md.LeaderboardRewards[id] = new LeaderboardRewards { Id = id, EventId = 1, LeagueId = league, BucketUpper = 1, BucketLower = 1, RewardId = 403 };
                md.LeaderboardRewards[id + 1] = new LeaderboardRewards { Id = id + 1, EventId = 1, LeagueId = league, BucketUpper = 2, BucketLower = 10, RewardId = 402 };
                for (int streak = 0; streak <= 5; streak++)
                    md.ArenaBattleRewards.Add(new ArenaBattleRewards { EventId = 1, LeagueId = league, WinStreak = streak });
            }
            md.Reward.Add(new Reward { RewardId = 401, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 300, Repeat = true, ElementName = "Cash" });
            md.Reward.Add(new Reward { RewardId = 402, ProductType = (int)Const.ProductType.Item, ProductId = Ids.GachaTicket, Quantity = 1, Repeat = true, ElementName = "Gacha ticket" });
            md.Reward.Add(new Reward { RewardId = 403, ProductType = (int)Const.ProductType.Item, ProductId = Ids.GachaTicket, Quantity = 3, Repeat = true, ElementName = "Gacha ticket" });
            md.Reward.Add(new Reward { RewardId = 403, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 1000, Repeat = true, ElementName = "Cash" });
        }

        static void Levels(MasterData md)
        {
            long xp = 0;
            for (int level = 1; level <= 20; level++)
            {
                md.PlayerLevel.Add(new PlayerLevel { Level = level, Xp = xp, MaxEnergy = 30 + level, MaxRobotLevel = 10 + 2 * level });
                xp += 100 * level;
            }
            xp = 0;
            for (int level = 1; level <= 40; level++)
            {
                md.RobotLevel.Add(new RobotLevel { Level = level, Xp = xp });
                xp += 50 * level;
            }
            for (int level = 1; level <= 5; level++)
                md.SkillLevel.Add(new SkillLevel { PatternId = 1, Level = level, Cost = level == 1 ? 0 : 100 * level, ReqLevel = level == 1 ? 1 : 2 * level });
            // The pilot skills' pattern: a level asks the pilot's grade, the top one grade 2.
            for (int level = 1; level <= 3; level++)
                md.SkillLevel.Add(new SkillLevel { PatternId = 2, Level = level, Cost = level == 1 ? 0 : 100 * level, ReqLevel = Math.Max(1, level - 1) });
            int[] points = { 0, 100, 500, 2000 };
            for (int level = 0; level < points.Length; level++)
            {
                md.VIPLevel.Add(new VIPLevel
                {
                    Level = level, Points = points[level], MaxArenaEnergy = 5 + level, MaxSkillPoints = 10 + 2 * level,
                    MaxEnergyPurchase = 3 + level, MaxCashPurchase = 3 + level, MaxShopRestock = 3 + level, MaxSkillPointPurchase = 3 + level,
                    MaxStageClearReset = 3 + level, MaxSurvivalReset = 1 + level, SweepLimit = 10,
                });
            }
        }

        static void Gacha(MasterData md)
        {
            md.StoreBanner[1] = new StoreBanner { Id = 1, DisplayOrder = 1, Size = 1 };
            md.StoreBanner[2] = new StoreBanner { Id = 2, DisplayOrder = 2, Size = 1 };
            md.StoreBanner[3] = new StoreBanner { Id = 3, DisplayOrder = 3, Size = 2 };
            md.Gacha[1] = new ThriftMasterData.Gacha { Id = 1, Name = "Standard Recruit", Description = "Robots, pilots and parts.", GeneralBucketId = 1, StoreBannerID = 1, UnlockLevel = 1, EndAt = 0, HelpURL = "https://support.example/robocon/recruit" };
            var bucket = new List<KeyValuePair<Const.ProductType, int>>
            {
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Robot, RobotId(1, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Robot, RobotId(2, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Robot, RobotId(3, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Pilot, PilotId(1, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Pilot, PilotId(2, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Pilot, PilotId(3, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Pilot, PilotId(4, 1)),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.RobotModule, 1001),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.RobotModule, 1002),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.RobotModule, 1003),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.PilotModule, 2001),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.CoreModule, 501),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.CoreModule, 502),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.Item, Ids.XpChip),
                new KeyValuePair<Const.ProductType, int>(Const.ProductType.PilotModule, 2005),
            };
            foreach (var product in bucket)
                md.GachaBucket.Add(new GachaBucket { GachaBucketId = 1, Type = (int)product.Key, ProductId = product.Value });
            md.GachaOffer.Add(new GachaOffer { Id = 1, GachaId = 1, Name = "Daily free draw", CurrencyId = Ids.Cash, Price = 0, OldPrice = 0 });
            md.GachaOffer.Add(new GachaOffer { Id = 2, GachaId = 1, Name = "Single draw", CurrencyId = Ids.Cash, Price = 1000, OldPrice = 0 });
            md.GachaOffer.Add(new GachaOffer { Id = 3, GachaId = 1, Name = "Ten draws", CurrencyId = Ids.Credits, Price = 90, OldPrice = 100 });
            md.GachaOffer.Add(new GachaOffer { Id = 4, GachaId = 1, Name = "Ticket draw", CurrencyId = Ids.GachaTicket, Price = 1, OldPrice = 0 });
        }

        static void Stores(MasterData md)
        {
            md.Store[1] = new Store { Id = 1, Name = "Parts Store", BannerId = 2, CostPatternId = Ids.StoreRefreshPattern, MinPlayerLevel = 1, RefreshHours = new List<int> { 0, 12 } };
            md.Store[2] = new Store { Id = 2, Name = "Secret Store", BannerId = 3, CostPatternId = Ids.StoreRefreshPattern, MinPlayerLevel = 1, RefreshHours = new List<int> { 0 } };
            md.StoreBucket[1] = new StoreBucket { Id = 1, StoreId = 1, Slot = 1 };
            md.StoreBucket[2] = new StoreBucket { Id = 2, StoreId = 1, Slot = 2 };
            md.StoreBucket[3] = new StoreBucket { Id = 3, StoreId = 1, Slot = 3 };
            md.StoreBucket[4] = new StoreBucket { Id = 4, StoreId = 2, Slot = 1 };
            md.StoreBucketItem.Add(StoreItem(1, 1, Const.ProductType.RobotModule, 1001, 5, 500));
            md.StoreBucketItem.Add(StoreItem(2, 1, Const.ProductType.RobotModule, 1002, 5, 500));
            md.StoreBucketItem.Add(StoreItem(3, 2, Const.ProductType.PilotModule, 2001, 5, 500));
            md.StoreBucketItem.Add(StoreItem(4, 2, Const.ProductType.RobotModule, 1003, 5, 500));
            md.StoreBucketItem.Add(StoreItem(5, 3, Const.ProductType.Item, Ids.XpChip, 3, 300));
            md.StoreBucketItem.Add(StoreItem(6, 3, Const.ProductType.CoreModule, 501, 1, 200));
            md.StoreBucketItem.Add(StoreItem(7, 4, Const.ProductType.Item, Ids.GachaTicket, 1, 800));
        }

        static StoreBucketItem StoreItem(int id, int bucket, Const.ProductType type, int product, int quantity, int price)
        {
            return new StoreBucketItem { Id = id, StoreBucketId = bucket, Type = type, ProductId = product, Quantity = quantity, Payment = Const.PaymentType.SoftCurrency, CurrencyId = Ids.Cash, Price = price };
        }

        static void CostPatterns(MasterData md)
        {
            // Count is the purchase's number in the day (from 1); the last row serves the ones past it.
            for (int count = 1; count <= 3; count++)
            {
                md.CostPattern.Add(Cost(Ids.StoreRefreshPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 100 * count, 1));
                md.CostPattern.Add(Cost(Ids.SurvivalResetPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 500 * count, 1));
                md.CostPattern.Add(Cost(Ids.StageClearResetPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 200 * count, 1));
                md.CostPattern.Add(Cost(Ids.CampaignEnergyPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 300 * count, 30));
                md.CostPattern.Add(Cost(Ids.ArenaEnergyPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 300 * count, 5));
                md.CostPattern.Add(Cost(Ids.SkillPointPattern, count, Const.PaymentType.SoftCurrency, Ids.Cash, 200 * count, 10));
                md.CostPattern.Add(Cost(Ids.CashPattern, count, Const.PaymentType.HardCurrency, Ids.Credits, 10 * count, 1000));
            }
        }

        static CostPattern Cost(int pattern, int count, Const.PaymentType payment, int currency, int cost, int quantity)
        {
            return new CostPattern { PatternId = pattern, Count = count, Payment = payment, CurrencyId = currency, Cost = cost, Quantity = quantity };
        }

        static void Missions(MasterData md)
        {
            md.Achievement.Add(new Achievement { Id = 1, Type = Ids.MissionStageClear, Parameter = 0, Amount = 1, Daily = false, PlayerXp = 50, RewardId = 201, Priority = 1, Screen = "StoryModeScene", ScreenParam = "", UnlockLevel = 1, UnlockedBy = 0 });
            md.Achievement.Add(new Achievement { Id = 2, Type = Ids.MissionStageClear, Parameter = 0, Amount = 5, Daily = false, PlayerXp = 100, RewardId = 202, Priority = 2, Screen = "StoryModeScene", ScreenParam = "", UnlockLevel = 1, UnlockedBy = 1 });
            md.Achievement.Add(new Achievement { Id = 3, Type = Ids.MissionGachaDraw, Parameter = 0, Amount = 1, Daily = true, PlayerXp = 20, RewardId = 203, Priority = 1, Screen = "GachaScene", ScreenParam = "", UnlockLevel = 1, UnlockedBy = 0 });
            md.Achievement.Add(new Achievement { Id = 4, Type = Ids.MissionStageClear, Parameter = 0, Amount = 3, Daily = true, PlayerXp = 30, RewardId = 204, Priority = 2, Screen = "StoryModeScene", ScreenParam = "", UnlockLevel = 1, UnlockedBy = 0 });
            md.Achievement.Add(new Achievement { Id = 5, Type = Ids.MissionAllDaily, Parameter = 0, Amount = 0, Daily = true, PlayerXp = 50, RewardId = 205, Priority = 3, Screen = "", ScreenParam = "", UnlockLevel = 1, UnlockedBy = 0 });
            md.Reward.Add(new Reward { RewardId = 201, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 500, Repeat = true, ElementName = "" });
            md.Reward.Add(new Reward { RewardId = 202, ProductType = (int)Const.ProductType.Item, ProductId = Ids.GachaTicket, Quantity = 1, Repeat = true, ElementName = "" });
            md.Reward.Add(new Reward { RewardId = 203, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 200, Repeat = true, ElementName = "" });
            md.Reward.Add(new Reward { RewardId = 204, ProductType = (int)Const.ProductType.Item, ProductId = Ids.XpChip, Quantity = 2, Repeat = true, ElementName = "" });
            md.Reward.Add(new Reward { RewardId = 205, ProductType = (int)Const.ProductType.Item, ProductId = Ids.GachaTicket, Quantity = 1, Repeat = true, ElementName = "" });
        }

        static void DailyBonus(MasterData md)
        {
            md.DailyBonusCampaign.Add(new DailyBonusCampaign { CampaignId = Ids.LoginBonusCampaign, Title = "Login Bonus", Description = "A gift for each day you log in." });
            for (int day = 1; day <= 7; day++)
            {
                int id = 300 + day;
                md.DailyBonusReward.Add(new DailyBonusReward { Id = id, CampaignId = Ids.LoginBonusCampaign, Day = day });
                // day 1 gives credits (the platform's ASC 0), enough for the ten draws; day 7 a ticket; the others cash
                md.Reward.Add(day == 1
                    ? new Reward { RewardId = id, ProductType = (int)Const.ProductType.ASC, ProductId = 0, Quantity = 100, Repeat = true, ElementName = "" }
                    : day == 7
                    ? new Reward { RewardId = id, ProductType = (int)Const.ProductType.Item, ProductId = Ids.GachaTicket, Quantity = 1, Repeat = true, ElementName = "" }
                    : new Reward { RewardId = id, ProductType = (int)Const.ProductType.Item, ProductId = Ids.Cash, Quantity = 200 * day, Repeat = true, ElementName = "" });
            }
        }

        /// <summary>
        /// A new player's tutorial: a dialogue at Home once no popup is up, then an arrow at the
        /// footer's Play, then a dialogue in the play-mode screen. Condition and action types are the
        /// game's ConditionType and TutorialActionType numbers.
        /// </summary>
        static void Tutorial(MasterData md)
        {
            const int scene = 1, stepFinished = 2, noPopup = 25, dialogue = 1, arrow = 2;
            md.CutinCharacter[1] = new CutinCharacter { Id = 1 };
            md.CutinText[1] = new CutinText { CutinId = 1, CharId = 1, Order = 1 };
            md.CutinText[2] = new CutinText { CutinId = 1, CharId = 1, Order = 2 };
            md.CutinText[3] = new CutinText { CutinId = 2, CharId = 1, Order = 1 };
            md.TutorialStep[1] = new TutorialStep { Id = 1, Name = "welcome", SequenceId = 1, ConditionGroupId = 1, ActionGroupId = 1 };
            md.TutorialStep[2] = new TutorialStep { Id = 2, Name = "play_button", SequenceId = 1, ConditionGroupId = 2, ActionGroupId = 2 };
            md.TutorialStep[3] = new TutorialStep { Id = 3, Name = "play_modes", SequenceId = 1, ConditionGroupId = 3, ActionGroupId = 3 };
            md.TutorialCondition.Add(new TutorialCondition { Id = 1, GroupId = 1, Type = scene, Param = "HomeScene" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 2, GroupId = 1, Type = noPopup, Param = "" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 3, GroupId = 2, Type = scene, Param = "HomeScene" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 4, GroupId = 2, Type = stepFinished, Param = "1" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 5, GroupId = 2, Type = noPopup, Param = "" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 6, GroupId = 3, Type = scene, Param = "PlayModeScene" });
            md.TutorialCondition.Add(new TutorialCondition { Id = 7, GroupId = 3, Type = stepFinished, Param = "2" });
            md.TutorialAction.Add(new TutorialAction { Id = 1, GroupId = 1, Type = dialogue, Param = "1" });
            md.TutorialAction.Add(new TutorialAction { Id = 2, GroupId = 2, Type = arrow, Param = "SingletonManager/-InstanceService/Footer(Clone)/PivotPoint/PlayButton" });
            md.TutorialAction.Add(new TutorialAction { Id = 3, GroupId = 3, Type = dialogue, Param = "2" });
        }

        static void Misc(MasterData md)
        {
            md.TimeCost.Add(new TimeCost { FromTime = 0, ToTime = 3600, ConversionRate = 1 });
            md.FreeCampaignEnergy[1] = new FreeCampaignEnergy { StartHour = 11, EndHour = 14 };
            md.PlayerData[1] = new PlayerData { Id = 1, Name = "default_nickname", Value = "Pilot" };
            // The banks: credits through the platform's billing (the SKU's price and credits are the
            // platform's), cash for credits at the cash cost pattern; the credits' icons (ASC 0).
            md.ASC[0] = new ASC { IconStringSmall = "credits_s", IconStringLarge = "credits_l" };
            md.ASCStoreItem[1] = new ASCStoreItem { Name = "Pouch of Credits", Sku = "credits_100", Icon = "credits_s", Repeat = 0, Featured = false };
            md.ASCStoreItem[2] = new ASCStoreItem { Name = "Starter Crate", Sku = "credits_starter", Icon = "credits_l", Repeat = 1, Featured = true };
            md.CashStoreItem[1] = new CashStoreItem { Name = "Stack of Cash", CostPatternId = Ids.CashPattern, Quantity = 1, Icon = "cash_s" };
            md.CashStoreItem[2] = new CashStoreItem { Name = "Crate of Cash", CostPatternId = Ids.CashPattern, Quantity = 2, Icon = "cash_l" };
            // The local notifications that the notification center registers, by key.
            string[] notifications = { "energy_full", "skill_points_full", "store_restocked", "arena_energy_full", "suggest_play", "free_campaign_energy" };
            for (int i = 0; i < notifications.Length; i++)
                md.Notification[i + 1] = new Notification { Id = i + 1, Name = notifications[i], Title = "Robocon", Message = notifications[i].Replace('_', ' '), StartHour = 0, EndHour = 24 };
        }

        /// <summary>Reward rows of a reward id.</summary>
        public static List<Reward> RewardsOf(MasterData md, int rewardId)
        {
            return md.Reward.Where(r => r.RewardId == rewardId).ToList();
        }
    }
}
