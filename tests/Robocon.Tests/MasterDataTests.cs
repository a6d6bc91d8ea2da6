/*
 * Writes a MasterData with ThriftUtility.SaveTo, reads it back with ThriftUtility.Load and stores
 * the result in SuperNovaModelManager, then queries it through MasterData's lookups and the static
 * PlayerLevel, RobotLevel and KeyValue helpers. Those helpers answer from whatever MasterData the
 * model manager holds at the moment, and setting null changes their results. For that reason each
 * test starts and ends with the engine reset and the stored master data cleared. Other tests cut a
 * saved file in half, load a missing file, and read a hand-written Thrift stream carrying fields
 * this reader does not know, checking the error strings and what is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaFen.Common;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using ThriftMasterData;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// The master data file as the game reads it: written with ThriftUtility.SaveTo, read with
    /// ThriftUtility.Load and stored in the model manager as MasterDataService does.
    /// </summary>
    public class MasterDataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the Guid gives every test its own file and
        /// no test reads another's leftovers.
        /// </summary>
        readonly string _path = Path.Combine(Path.GetTempPath(), "masterdata-" + Guid.NewGuid().ToString("N") + ".bytes");

        public MasterDataTests()
        {
            // Clears state a previous test may have left, so lookups cannot answer from another
            // test's master data.
            Engine.Reset();
            SuperNovaModelManager.Instance.Set<MasterData>(null);
        }

        /// <summary>
        /// Runs after each test. File.Delete does not throw when the file was never written, which
        /// is the case for tests that load from memory only.
        /// </summary>
        public void Dispose()
        {
            SuperNovaModelManager.Instance.Set<MasterData>(null);
            Engine.Reset();
            File.Delete(_path);
        }

        [Fact]
        public void LiveUnreadAnnouncementsFollowTheirDisplayOrder()
        {
            // This master data is never put into the model manager; GetNewsAnnouncements is called
            // on it directly.
            var md = new MasterData { News = new Dictionary<int, News>() };
            int[] order = { 3, 1, 5, 2, 4 };
            for (int id = 1; id <= order.Length; id++)
                md.News[id] = new News { Id = id, Announcement = true, StartAt = 100 * id, AnnouncementDisplayOrder = order[id - 1] };
            // News 6 has the earliest StartAt, yet the gamer below lists it, and it is absent from
            // the expected result.
            md.News[6] = new News { Id = 6, Announcement = true, StartAt = 0, AnnouncementDisplayOrder = 6 };
            // The Gamer is stored in the model manager because the announcement query reads it
            // from there. The finally block clears it so later tests never see it.
            SuperNovaModelManager.Instance.Set(new BridaFen.Robocon.Domain.Model.Gamer { News = new[] { 6 } });
            try
            {
                // News 1 to 5 carry display orders 3,1,5,2,4, and they come back highest display
                // order first.
                Assert.Equal(new[] { 5, 4, 3, 2, 1 }, md.GetNewsAnnouncements().Select(n => n.AnnouncementDisplayOrder));
            }
            finally
            {
                SuperNovaModelManager.Instance.Set<BridaFen.Robocon.Domain.Model.Gamer>(null);
            }
        }

        static MasterData Build()
        {
            // Fixture tables are filled out of key order and with near-duplicate rows, so the
            // lookups must filter and sort rather than rely on insertion order.
            var data = new MasterData(42);
            // Robot 103 shares family 10 and grade 1 with 101 but is EnemyOnly; GetRobot(10, 1,
            // true) picks it and GetRobot(10, 1) picks 101. Robot 101's UpgradeInto 102 is what
            // NextGrade follows.
            data.Robot = new Dictionary<int, Robot>
            {
                { 101, new Robot { Id = 101, FamilyId = 10, Grade = 1, Name = "Brawler", Hp = 500, Attack = 12.5, EnemyOnly = false, UpgradeInto = 102 } },
                { 102, new Robot { Id = 102, FamilyId = 10, Grade = 2, Name = "Brawler+", Hp = 650, Attack = 15.25 } },
                { 103, new Robot { Id = 103, FamilyId = 10, Grade = 1, Name = "Boss Brawler", EnemyOnly = true } },
            };
            // Pilot 202 is added before 201, yet GetPilotsByFamily(20) gives 201, 202 and
            // GetUniquePilot(20) gives the grade-1 pilot 201.
            data.Pilot = new Dictionary<int, Pilot>
            {
                { 202, new Pilot { Id = 202, FamilyId = 20, Grade = 2, Name = "Aya+", Atk = 0.2 } },
                { 201, new Pilot { Id = 201, FamilyId = 20, Grade = 1, Name = "Aya", Atk = 0.15, CatchPhrase = "Go!" } },
            };
            data.Stage = new Dictionary<long, Stage>
            {
                { 7, new Stage { Id = 7, Name = "Outskirts", RegionId = 1, EnergyCost = 5, UnlockedBy = new List<int> { 5, 6 } } },
            };
            // Waves out of Id order: a stage gives them back sorted.
            data.Wave = new Dictionary<long, Wave>
            {
                { 72, new Wave { Id = 72, StageId = 7, IsGoal = true, Music = "boss" } },
                { 71, new Wave { Id = 71, StageId = 7, TimeLimit = 90 } },
                { 80, new Wave { Id = 80, StageId = 8 } },
            };
            // Wave 71 holds robot 101 and wave 72 holds robot 103, so stage 7 lists its enemies in
            // wave order as 101, 103. Wave 80 belongs to stage 8 and is left out.
            data.WaveEnemy = new Dictionary<long, WaveEnemy>
            {
                { 1, new WaveEnemy { Id = 1, WaveId = 72, RobotId = 103, IsBoss = true, SkillLevels = new List<int> { 3, 4 } } },
                { 2, new WaveEnemy { Id = 2, WaveId = 71, RobotId = 101, RobotBodyLevel = 4 } },
            };
            data.Item = new Dictionary<int, Item>
            {
                { 301, new Item { Id = 301, Name = "Gem", Type = "currency", Value = 1.5, HasStore = true } },
            };
            // Banners 1 and 2 both have size 2, with display orders 5 and 1; banner 3 is the only
            // size-1 banner and belongs to store 501.
            data.StoreBanner = new Dictionary<int, StoreBanner>
            {
                { 1, new StoreBanner { Id = 1, Size = 2, DisplayOrder = 5 } },
                { 2, new StoreBanner { Id = 2, Size = 2, DisplayOrder = 1 } },
                { 3, new StoreBanner { Id = 3, Size = 1, DisplayOrder = 1 } },
            };
            // Gacha 401 sits on banner 1 (order 5) and 402 on banner 2 (order 1), so by banner
            // size 2 they come back Early, then Late.
            data.Gacha = new Dictionary<int, Gacha>
            {
                { 401, new Gacha { Id = 401, Name = "Late", StoreBannerID = 1, GeneralBucketId = 9 } },
                { 402, new Gacha { Id = 402, Name = "Early", StoreBannerID = 2 } },
            };
            // Only offer 1 names a currency, item 301. Bucket 9 matches gacha 401's
            // GeneralBucketId.
            data.GachaOffer = new List<GachaOffer>
            {
                new GachaOffer { Id = 1, GachaId = 401, Price = 300, CurrencyId = 301 },
                new GachaOffer { Id = 2, GachaId = 402, Price = 100 },
            };
            data.GachaBucket = new List<GachaBucket> { new GachaBucket { GachaBucketId = 9, ProductId = 101, Type = 1 } };
            data.Store = new Dictionary<int, Store>
            {
                { 501, new Store { Id = 501, Name = "Shop", BannerId = 3, RefreshHours = new List<int> { 0, 12 } } },
            };
            data.StoreBucket = new Dictionary<int, StoreBucket> { { 601, new StoreBucket { Id = 601, StoreId = 501, Slot = 1 } } };
            // Levels out of order: the level helpers sort them.
            data.PlayerLevel = new List<PlayerLevel>
            {
                new PlayerLevel { Level = 2, Xp = 100, MaxRobotLevel = 10, MaxEnergy = 22 },
                new PlayerLevel { Level = 1, Xp = 0, MaxRobotLevel = 5, MaxEnergy = 20 },
                new PlayerLevel { Level = 3, Xp = 250, MaxRobotLevel = 15, MaxEnergy = 25 },
            };
            // Robot thresholds sort to 0, 40 and 90. So 39 xp gives level 1, 40 and 89 give level
            // 2, and 500 stays at the top level, 3.
            data.RobotLevel = new List<RobotLevel>
            {
                new RobotLevel { Level = 1, Xp = 0 },
                new RobotLevel { Level = 3, Xp = 90 },
                new RobotLevel { Level = 2, Xp = 40 },
            };
            // Values are stored as text and parsed by the typed getters. "motd" is not a number,
            // so GetFloatValue("motd", 2.5f) falls back to 2.5.
            data.KeyValue = new Dictionary<string, KeyValue>
            {
                { "campaign_energy_recharge_time", new KeyValue { Value = "300" } },
                { "xp_rate", new KeyValue { Value = "0.5" } },
                { "chat_enabled", new KeyValue { Value = "true" } },
                { "motd", new KeyValue { Value = "Hello" } },
                { "huge", new KeyValue { Value = "99999999999" } },
            };
            return data;
        }

        /// <summary>
        /// Builds the master data, saves it to the test's file and loads it back.
        /// </summary>
        MasterData SaveAndLoad(MasterData data)
        {
            // SaveTo and Load return null on success and an error string on failure. The name
            // "master.bytes" is only the label used in those messages; _path is the real file.
            Assert.Null(ThriftUtility.SaveTo(data, "master.bytes", _path, ThriftUtility.SecureMode.None));
            MasterData loaded;
            Assert.Null(ThriftUtility.Load(_path, "master.bytes", out loaded, ThriftUtility.SecureMode.None));
            return loaded;
        }

        /// <summary>
        /// Stores the copy read from disk rather than the built object, so every lookup exercises
        /// what survived serialization.
        /// </summary>
        MasterData LoadIntoModel()
        {
            var loaded = SaveAndLoad(Build());
            SuperNovaModelManager.Instance.Set<MasterData>(loaded);
            return loaded;
        }

        [Fact]
        public void Lookups_AnswerFromTheLoadedMasterData()
        {
            var master = LoadIntoModel();
            // MasterData.instance is the very object last set in the model manager.
            Assert.Same(master, MasterData.instance);

            Assert.Equal("Brawler+", master.GetRobot(102).Name);
            Assert.Null(master.GetRobot(999));
            Assert.Equal(103, master.GetRobot(10, 1, true).Id);
            Assert.Equal(101, master.GetRobot(10, 1).Id);
            Assert.Equal(102, master.GetRobot(101).NextGrade.Id);
            // a family's lowest grade that the filters keep: 103, of a lower grade, is filtered out
            Assert.Equal(102, master.GetUniqueRobots(new HashSet<Func<Robot, bool>> { r => r.Grade == 2 }).Single().Id);
            Assert.Equal("Go!", master.GetPilot(201).CatchPhrase);
            Assert.Equal(new[] { 201, 202 }, master.GetPilotsByFamily(20).Select(p => p.Id));
            Assert.Equal(201, master.GetUniquePilot(20).Id);
            Assert.Equal("Gem", master.GetItem(301).Name);
            Assert.Null(master.GetItem(302));

            var stage = master.Stage[7];
            // Waves were added 72 then 71 and come back sorted by Id.
            Assert.Equal(new long[] { 71, 72 }, stage.Waves.Select(w => w.Id));
            Assert.Equal(new[] { 101, 103 }, stage.Enemies.Select(e => e.RobotId));
            Assert.Equal("Boss Brawler", stage.Enemies[1].Master.Name);

            var gachas = master.GetGachasByBannerSize(2);
            Assert.Equal(new[] { "Early", "Late" }, gachas.Select(g => g.Name));
            // gachas[1] is "Late" (gacha 401), the one with offer 1 and bucket 9.
            Assert.Equal(300, gachas[1].GachaOffers.Single().Price);
            Assert.Equal("Gem", gachas[1].GachaOffers[0].Currency.Name);
            Assert.Equal(101, gachas[1].GeneralBuckets.Single().ProductId);
            // No banner has size 3, so the result is empty rather than null.
            Assert.Empty(master.GetGachasByBannerSize(3));

            var store = master.GetStoresByBannerSize(1).Single();
            Assert.Equal("Shop", store.Name);
            Assert.Equal(601, master.GetStoreBucketsByStoreId(store.Id).Single().Id);

            // Player thresholds sort to 0, 100 and 250. 180 falls between 100 and 250, giving
            // level 2, whose row has MaxRobotLevel 10 and MaxEnergy 22.
            Assert.Equal(2, PlayerLevel.GetLevelFromXp(180));
            Assert.Equal(10, PlayerLevel.GetMaxRobotLevelFromXp(180));
            Assert.Equal(22, PlayerLevel.GetMaxEnergyForXp(180));
            Assert.Equal(250, PlayerLevel.GetXpForLevel(3));
            Assert.Equal(2, RobotLevel.GetLevelFromXp(89));
            Assert.Equal(90, RobotLevel.GetXpForLevel(3));
            Assert.Equal(2, master.GetRobotLevel(2).Level);

            Assert.Equal(300, KeyValue.GetIntValue("campaign_energy_recharge_time"));
            Assert.Equal(0.5f, KeyValue.GetFloatValue("xp_rate"));
            Assert.True(KeyValue.GetValue("chat_enabled", false));
            Assert.Equal("Hello", KeyValue.GetValue("motd"));
            Assert.Null(KeyValue.GetValue("missing"));
            Assert.Equal(7, KeyValue.GetIntValue("missing", 7));
            Assert.Equal(2.5f, KeyValue.GetFloatValue("motd", 2.5f));
        }

        [Fact]
        public void CutOffFile_GivesLoadsErrorMessage()
        {
            // Keeps only the first half of a valid file, so the read succeeds but decoding fails.
            Assert.Null(ThriftUtility.SaveTo(Build(), "master.bytes", _path, ThriftUtility.SecureMode.None));
            var bytes = File.ReadAllBytes(_path);
            File.WriteAllBytes(_path, bytes.Take(bytes.Length / 2).ToArray());

            MasterData loaded;
            string error = ThriftUtility.Load(_path, "master.bytes", out loaded, ThriftUtility.SecureMode.None);

            // A decode failure uses the "decompress" prefix and leaves the out value null.
            Assert.StartsWith("Could not decompress datafile from master.bytes. ", error);
            Assert.Null(loaded);

            // A file that is not there fails the read, with its own message.
            error = ThriftUtility.Load(_path + ".gone", "master.bytes", out loaded, ThriftUtility.SecureMode.None);
            Assert.StartsWith("Could not load datafile from master.bytes. ", error);
            Assert.Null(loaded);
        }

        [Fact]
        public void LevelFromXp_HoldsAtTheTableBounds()
        {
            LoadIntoModel();
            int level;
            long start, next;

            // Below the first row, exactly at a row, one short of the next row, at and above the top.
            Assert.Equal(1, PlayerLevel.GetLevelFromXp(-5));
            Assert.Equal(2, PlayerLevel.GetLevelFromXp(100));
            Assert.Equal(2, PlayerLevel.GetLevelFromXp(249));
            Assert.Equal(3, PlayerLevel.GetLevelFromXp(250));
            Assert.Equal(3, PlayerLevel.GetLevelFromXp(1000000));
            Assert.Equal(1, RobotLevel.GetLevelFromXp(39));
            Assert.Equal(2, RobotLevel.GetLevelFromXp(40));
            Assert.Equal(3, RobotLevel.GetLevelFromXp(500));

            PlayerLevel.GetLevelFromXp(99, out level, out start, out next);
            // 99 xp lies in level 1, which spans 0 up to level 2's threshold of 100.
            Assert.Equal(new long[] { 1, 0, 100 }, new long[] { level, start, next });
            // The top level has nothing left to earn.
            PlayerLevel.GetLevelFromXp(400, out level, out start, out next);
            // At the top level the next value is the xp passed in, 400, not a table threshold.
            Assert.Equal(new long[] { 3, 250, 400 }, new long[] { level, start, next });
            RobotLevel.GetLevelFromXp(40, out level, out start, out next);
            Assert.Equal(new long[] { 2, 40, 90 }, new long[] { level, start, next });

            // A level below the table gives 0 xp. Level 99, above the table, gives the top row's
            // 250.
            Assert.Equal(0, PlayerLevel.GetXpForLevel(0));
            Assert.Equal(250, PlayerLevel.GetXpForLevel(99));
            // 5000 xp caps at the top row's energy of 25; 0 xp is level 1, with robot cap 5.
            Assert.Equal(25, PlayerLevel.GetMaxEnergyForXp(5000));
            Assert.Equal(5, PlayerLevel.GetMaxRobotLevelFromXp(0));

            // The row lookup by level finds a row out of list order, and none outside the table.
            Assert.Equal(90, MasterData.instance.GetRobotLevel(3).Xp);
            // Levels 0 and 4 fall outside the table's 1 to 3, so no row is returned.
            Assert.Null(MasterData.instance.GetRobotLevel(0));
            Assert.Null(MasterData.instance.GetRobotLevel(4));

            // Without master data: level 1, no caps.
            SuperNovaModelManager.Instance.Set<MasterData>(null);
            Assert.Equal(1, PlayerLevel.GetLevelFromXp(500));
            // With no table there is no energy cap, and 0 is returned.
            Assert.Equal(0, PlayerLevel.GetMaxEnergyForXp(500));
            Assert.Equal(1, RobotLevel.GetLevelFromXp(500));
        }

        /// <summary>
        /// Master data as a newer writer sends it: an unknown table first, a known table under a
        /// wire type this reader does not expect, and a KeyValue row with an extra field.
        /// </summary>
        class NewerMasterData : TAbstractBase
        {
            /// <summary>
            /// When false, field 1 (the version) is left out of the stream.
            /// </summary>
            public bool WithVersion = true;

            public void Write(TProtocol oprot)
            {
                oprot.WriteStructBegin(new TStruct("MasterData"));
                // Field 200 is unknown to this reader; its list of Item structs must be skipped
                // whole.
                Field(oprot, 200, TType.List);
                oprot.WriteListBegin(new TList(TType.Struct, 1));
                new Item { Id = 1, Name = "from the future" }.Write(oprot);
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
                if (WithVersion)
                {
                    // Field 1 carries the version 43, written after the unknown field, so the
                    // reader must keep going past what it skipped.
                    Field(oprot, 1, TType.I32);
                    oprot.WriteI32(43);
                    oprot.WriteFieldEnd();
                }
                // Field 3 is sent as a string where the reader expects a different wire type, and
                // the test expects News to stay null.
                Field(oprot, 3, TType.String);
                oprot.WriteString("news as text");
                oprot.WriteFieldEnd();
                // Field 6 is a map from string to KeyValue. Its one row opens with unknown field
                // 9, a map of int to double, before field 1, "Hi".
                Field(oprot, 6, TType.Map);
                oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, 1));
                oprot.WriteString("motd");
                oprot.WriteStructBegin(new TStruct("KeyValue"));
                Field(oprot, 9, TType.Map);
                oprot.WriteMapBegin(new TMap(TType.I32, TType.Double, 1));
                oprot.WriteI32(1);
                oprot.WriteDouble(2.5);
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
                Field(oprot, 1, TType.String);
                oprot.WriteString("Hi");
                oprot.WriteFieldEnd();
                // This stop ends the nested KeyValue; the one at the end ends the outer
                // MasterData.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }

            /// <summary>
            /// The compact protocol writes only a field's id and type, so the "f" names never reach
            /// the stream.
            /// </summary>
            static void Field(TProtocol oprot, short id, TType type)
            {
                oprot.WriteFieldBegin(new TField("f" + id, type, id));
            }
        }

        [Fact]
        public void UnknownFields_AreSkippedOnRead()
        {
            MasterData loaded;
            // Load reads the serialized bytes straight from memory, so no file is involved here.
            Assert.Null(ThriftUtility.Load(TMemoryBuffer.SerializeCompact(new NewerMasterData()), "master.bytes", out loaded, ThriftUtility.SecureMode.None));
            Assert.Equal(43, loaded.Version);
            // "Hi" survives even though an unknown map came before it in the same row.
            Assert.Equal("Hi", loaded.KeyValue["motd"].Value);
            Assert.Null(loaded.News);

            // Version is the one field a master data file must have.
            string error = ThriftUtility.Load(TMemoryBuffer.SerializeCompact(new NewerMasterData { WithVersion = false }), "master.bytes", out loaded, ThriftUtility.SecureMode.None);
            // A missing required version is reported with the same "decompress" prefix as a
            // truncated file.
            Assert.StartsWith("Could not decompress datafile from master.bytes. ", error);
            Assert.Null(loaded);
        }
    }
}
