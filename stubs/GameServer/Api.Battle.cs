// Stand-in for the game server: story stages, raids, daily limits and survival.
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    public partial class Api
    {
        Stage FindStage(int id)
        {
            Stage stage;
            if (!Md.Stage.TryGetValue(id, out stage))
                throw ApiException.NotFound("No stage " + id);
            return stage;
        }

        CampaignProgress.GamerStage StageState(int id)
        {
            CampaignProgress.GamerStage state;
            P.Campaign.Stages.TryGetValue(id.ToString(), out state);
            return state;
        }

        /// <summary>As the client tells: the levels of its world, region and itself reached, and every stage it is unlocked by cleared.</summary>
        bool StageUnlocked(Stage stage)
        {
            var state = StageState(stage.Id);
            if (state != null && state.Status != CampaignProgress.StatusType.Locked)
                return true;
            int level = P.Level;
            World world;
            Region region;
            if (Md.World.TryGetValue(stage.WorldId, out world) && world.UnlockLevel > level)
                return false;
            if (Md.Region.TryGetValue(stage.RegionId, out region) && region.UnlockLevel > level)
                return false;
            if (stage.UnlockLevel > level)
                return false;
            return (stage.UnlockedBy ?? new List<int>()).All(id => { var s = StageState(id); return s != null && s.Status == CampaignProgress.StatusType.Cleared; });
        }

        /// <summary>A deck of owned robots and pilots (both by family, as the game keeps them), at least one robot.</summary>
        Deck CheckDeck(Deck deck)
        {
            if (deck == null || deck.RobotFamilyIds == null)
                throw ApiException.BadRequest("No deck");
            if (!deck.RobotFamilyIds.Any(f => f != 0))
                throw ApiException.NotAllowed("The deck has no robot");
            foreach (var family in deck.RobotFamilyIds.Where(f => f != 0))
            {
                if (!G.RobotBodys.ContainsKey(family))
                    throw ApiException.NotAllowed("No robot of family " + family + " owned");
            }
            foreach (var family in (deck.PilotIds ?? new int[0]).Where(p => p != 0))
            {
                if (!G.Pilots.ContainsKey(family))
                    throw ApiException.NotAllowed("No pilot of family " + family + " owned");
            }
            return deck;
        }

        GamerProgressDailyStage DailyStage(int id)
        {
            GamerProgressDailyStage daily;
            if (!P.Daily.Stages.TryGetValue(id.ToString(), out daily))
            {
                daily = new GamerProgressDailyStage { Count = 0, LastDay = (int)P.Today, StageResets = 0 };
                P.Daily.Stages[id.ToString()] = daily;
            }
            return daily;
        }

        GamerProgressDailyMode DailyModeState(int modeId)
        {
            GamerProgressDailyMode mode;
            if (!P.Daily.Modes.TryGetValue(modeId, out mode))
            {
                mode = new GamerProgressDailyMode(modeId) { Count = 0, LastDay = (int)P.Today };
                P.Daily.Modes[modeId] = mode;
            }
            return mode;
        }

        void CheckDailyLimits(Stage stage, int runs)
        {
            if (stage.ClearLimit > 0)
            {
                GamerProgressDailyStage daily;
                int count = P.Daily.Stages.TryGetValue(stage.Id.ToString(), out daily) ? daily.Count : 0;
                if (count + runs > stage.ClearLimit)
                    throw ApiException.LimitReached(string.Format("Stage {0} is cleared {1} of {2} times today", stage.Id, count, stage.ClearLimit));
            }
            DailyMode mode;
            if (stage.ModeId != 0 && Md.DailyMode.TryGetValue(stage.ModeId, out mode))
            {
                if (!mode.IsActive)
                    throw ApiException.NotAllowed("Mode " + mode.Id + " is closed");
                GamerProgressDailyMode state;
                if (P.Daily.Modes.TryGetValue(mode.Id, out state))
                {
                    if (mode.ClearLimit > 0 && state.Count + runs > mode.ClearLimit)
                        throw ApiException.LimitReached(string.Format("Mode {0} is cleared {1} of {2} times today", mode.Id, state.Count, mode.ClearLimit));
                    if (state.NextClearTime > Player.Now)
                        throw ApiException.LimitReached("Mode " + mode.Id + " is cooling down");
                }
            }
        }

        void CountClears(Stage stage, int runs)
        {
            if (stage.ClearLimit > 0)
            {
                var daily = DailyStage(stage.Id);
                daily.Count += runs;
                daily.LastDay = (int)P.Today;
            }
            DailyMode mode;
            if (stage.ModeId != 0 && Md.DailyMode.TryGetValue(stage.ModeId, out mode))
            {
                var state = DailyModeState(mode.Id);
                state.Count += runs;
                state.LastDay = (int)P.Today;
                if (mode.CoolDownTime > 0)
                    state.NextClearTime = (int)(Player.Now + mode.CoolDownTime);
            }
            P.CountMission(Ids.MissionStageClear, 0, runs);
        }

        /// <summary>Spends the stage's energy and marks it started; answers the whole campaign progress.</summary>
        JToken StageStart(Request req)
        {
            var stage = FindStage(req.Int("stage_id"));
            var deck = CheckDeck(req.Obj<Deck>("deck"));
            if (!StageUnlocked(stage))
                throw ApiException.NotAllowed("Stage " + stage.Id + " is locked");
            CheckDailyLimits(stage, 1);
            P.SpendCampaignEnergy(stage.EnergyCost);

            // Kept under the stage's region's deck id, the one its squad screen opens.
            deck.Id = Md.Region[stage.RegionId].DeckId.ToString();
            G.Decks[deck.Id] = deck;
            P.CurrentStageId = stage.Id;
            P.CurrentDeck = deck;
            G.StageId = stage.Id;

            var state = StageState(stage.Id);
            if (state == null)
                P.Campaign.Stages[stage.Id.ToString()] = new CampaignProgress.GamerStage { StageId = stage.Id, Status = CampaignProgress.StatusType.Started, Stars = 0 };
            else if (state.Status < CampaignProgress.StatusType.Started)
                state.Status = CampaignProgress.StatusType.Started;
            if (!P.Campaign.Regions.ContainsKey(stage.RegionId.ToString()))
                P.Campaign.Regions[stage.RegionId.ToString()] = new CampaignProgress.GamerRegion { RegionId = stage.RegionId, Status = CampaignProgress.StatusType.Started };
            if (!P.Campaign.Worlds.ContainsKey(stage.WorldId.ToString()))
                P.Campaign.Worlds[stage.WorldId.ToString()] = new CampaignProgress.GamerWorld { WorldId = stage.WorldId, Status = CampaignProgress.StatusType.Started };
            P.Campaign.LastStartedStageId = stage.Id;

            var result = (JObject)Wire.ToJson(P.Campaign);
            result["__model"] = "CampaignProgress";
            return result;
        }

        /// <summary>Stars for a won battle: 3 with no robot lost, 2 with one, else 1.</summary>
        static int Stars(int kia)
        {
            return kia <= 0 ? 3 : kia == 1 ? 2 : 1;
        }

        JObject CashContents(int before)
        {
            return new JObject { { "type", "item" }, { "itemId", Ids.Cash }, { "baseValue", before }, { "earnValue", P.ItemCount(Ids.Cash) - before }, { "resultValue", P.ItemCount(Ids.Cash) } };
        }

        JArray DeckRobotXp(Deck deck, long xp)
        {
            var units = new JArray();
            foreach (var family in (deck == null ? new int[0] : deck.RobotFamilyIds).Where(f => f != 0).Distinct())
            {
                var result = P.AddRobotXp(family, xp);
                if (result != null)
                    units.Add(Wire.ToJson(result));
            }
            return units;
        }

        /// <summary>Clears regions and worlds whose every stage has a star; tells which were cleared, and which now first.</summary>
        void ClearAreas(Stage stage, out bool regionCleared, out bool regionFirst, out bool worldCleared, out bool worldFirst)
        {
            regionCleared = Md.Stage.Values.Where(s => s.RegionId == stage.RegionId).All(s => { var st = StageState(s.Id); return st != null && st.Stars > 0; });
            CampaignProgress.GamerRegion region;
            P.Campaign.Regions.TryGetValue(stage.RegionId.ToString(), out region);
            regionFirst = regionCleared && (region == null || region.Status != CampaignProgress.StatusType.Cleared);
            if (regionFirst)
                P.Campaign.Regions[stage.RegionId.ToString()] = new CampaignProgress.GamerRegion { RegionId = stage.RegionId, Status = CampaignProgress.StatusType.Cleared };
            worldCleared = Md.Region.Values.Where(r => r.WorldId == stage.WorldId).All(r => { CampaignProgress.GamerRegion gr; return P.Campaign.Regions.TryGetValue(r.Id.ToString(), out gr) && gr.Status == CampaignProgress.StatusType.Cleared; });
            CampaignProgress.GamerWorld world;
            P.Campaign.Worlds.TryGetValue(stage.WorldId.ToString(), out world);
            worldFirst = worldCleared && (world == null || world.Status != CampaignProgress.StatusType.Cleared);
            if (worldFirst)
                P.Campaign.Worlds[stage.WorldId.ToString()] = new CampaignProgress.GamerWorld { WorldId = stage.WorldId, Status = CampaignProgress.StatusType.Cleared };
        }

        /// <summary>Opens the stage's secret stores by their chance; their ids.</summary>
        int[] OpenSecretStores(Stage stage)
        {
            var opened = new List<int>();
            foreach (var secret in Md.StageSecretStore.Values.Where(s => s.StageId == stage.Id))
            {
                Store store;
                if (!Md.Store.TryGetValue(secret.StoreId, out store) || P.Random.NextDouble() >= secret.Rate)
                    continue;
                GamerStore state;
                if (!G.stores.TryGetValue(store.Id.ToString(), out state))
                {
                    state = new GamerStore { StoreId = store.Id };
                    G.stores[store.Id.ToString()] = state;
                }
                state.EndAt = (int)(Player.Now + 3600);
                state.LastRefreshTime = 0;
                Stock(store, true);
                opened.Add(store.Id);
            }
            return opened.ToArray();
        }

        /// <summary>
        /// Ends the stage started last: a victory gives stars, the stage's rewards (its first-clear
        /// ones the first time), player and robot XP, and may open a secret store; any other end
        /// gives nothing.
        /// </summary>
        JToken StageComplete(Request req)
        {
            if (P.CurrentStageId == 0)
                throw ApiException.NotAllowed("No stage is being played");
            var stage = FindStage(P.CurrentStageId);
            var outcome = (BattleResultType)req.IntOr("battleStatus", (int)BattleResultType.Defeat);
            int kia = req.IntOr("kia", 0);
            var state = StageState(stage.Id);
            int oldStars = state == null ? 0 : state.Stars;
            var result = new JObject
            {
                { "outcome", (int)outcome }, { "stageId", stage.Id }, { "regionId", stage.RegionId }, { "worldId", stage.WorldId },
                { "oldStars", oldStars }, { "stars", 0 }, { "xp", 0 }, { "is_levelup", false },
                { "stageCleared", state != null && state.Status == CampaignProgress.StatusType.Cleared },
                { "stageFirstClear", false }, { "regionCleared", false }, { "regionFirstClear", false }, { "worldCleared", false }, { "worldFirstClear", false },
                { "rewards", new JArray() }, { "loot", new JArray() }, { "secretStores", new JArray() },
                { "units", new JObject { { "robots", new JArray() } } },
            };
            var deck = P.CurrentDeck;
            P.CurrentStageId = 0;
            P.CurrentDeck = null;
            if (outcome != BattleResultType.Victory)
            {
                result["gold"] = CashContents(P.ItemCount(Ids.Cash));
                return result;
            }

            int stars = Stars(kia);
            bool first = state == null || state.Status != CampaignProgress.StatusType.Cleared;
            if (state == null)
            {
                state = new CampaignProgress.GamerStage { StageId = stage.Id };
                P.Campaign.Stages[stage.Id.ToString()] = state;
            }
            state.Status = CampaignProgress.StatusType.Cleared;
            state.Stars = Math.Max(state.Stars, stars);
            P.Campaign.LastClearedStageId = stage.Id;
            int highest;
            var worldKey = stage.WorldId.ToString();
            if (!G.HighestStage.TryGetValue(worldKey, out highest) || highest < stage.Id)
                G.HighestStage[worldKey] = stage.Id;

            bool regionCleared, regionFirst, worldCleared, worldFirst;
            ClearAreas(stage, out regionCleared, out regionFirst, out worldCleared, out worldFirst);

            int cashBefore = P.ItemCount(Ids.Cash);
            var rewards = P.GrantReward(stage.RewardId, first);
            long xp = stage.EnergyCost * P.KeyInt("player_xp_per_energy", 10);
            bool levelUp = P.AddPlayerXp(xp);
            var units = DeckRobotXp(deck, stage.EnergyCost * P.KeyInt("robot_xp_per_energy", 20));
            CountClears(stage, 1);

            result["stars"] = stars;
            result["xp"] = xp;
            result["is_levelup"] = levelUp;
            result["stageCleared"] = true;
            result["stageFirstClear"] = first;
            result["regionCleared"] = regionCleared;
            result["regionFirstClear"] = regionFirst;
            result["worldCleared"] = worldCleared;
            result["worldFirstClear"] = worldFirst;
            result["gold"] = CashContents(cashBefore);
            result["rewards"] = new JArray(rewards.Select(r => Wire.ToJson(r)));
            result["units"] = new JObject { { "robots", units } };
            result["secretStores"] = new JArray(OpenSecretStores(stage));
            return result;
        }

        /// <summary>Clears a three-star stage count times at once, within the VIP sweep limit: energy, repeatable rewards and XP for each.</summary>
        JToken Raid(Request req)
        {
            var stage = FindStage(req.Int("stage_id"));
            int count = req.IntOr("count", 1);
            var state = StageState(stage.Id);
            if (state == null || state.Stars < Const.MIN_STAR_FOR_RAID)
                throw ApiException.NotAllowed("Stage " + stage.Id + " needs " + Const.MIN_STAR_FOR_RAID + " stars");
            int limit = VipLimit(v => v.SweepLimit);
            if (count < 1 || count > Math.Max(1, limit))
                throw ApiException.BadRequest(string.Format("Raid count {0} is not within 1 and {1}", count, limit));
            CheckDailyLimits(stage, count);
            P.SpendCampaignEnergy(stage.EnergyCost * count);
            int cashBefore = P.ItemCount(Ids.Cash);
            var rewards = new List<ResultReward>();
            for (int i = 0; i < count; i++)
                rewards.AddRange(P.GrantReward(stage.RewardId, false));
            long xp = stage.EnergyCost * P.KeyInt("player_xp_per_energy", 10) * count;
            bool levelUp = P.AddPlayerXp(xp);
            CountClears(stage, count);
            return new JObject
            {
                { "gold", CashContents(cashBefore) }, { "playerXp", xp }, { "is_levelup", levelUp },
                { "rewards", new JArray(rewards.Select(r => Wire.ToJson(r))) }, { "gachaResults", new JArray() },
                { "secretStores", new JArray(OpenSecretStores(stage)) },
            };
        }

        JToken StageClearReset(Request req)
        {
            var stage = FindStage(req.Int("stage_id"));
            if (stage.ClearLimit <= 0)
                throw ApiException.NotAllowed("Stage " + stage.Id + " has no daily limit");
            P.BuyCostPattern(Ids.StageClearResetPattern, VipLimit(v => v.MaxStageClearReset));
            var daily = DailyStage(stage.Id);
            daily.Count = 0;
            daily.StageResets++;
            return new JObject();
        }

        JToken ModeClearReset(Request req)
        {
            int modeId = req.Int("mode_id");
            DailyMode mode;
            if (!Md.DailyMode.TryGetValue(modeId, out mode))
                throw ApiException.NotFound("No mode " + modeId);
            P.BuyCostPattern(mode.CostPatternId, VipLimit(v => v.MaxStageClearReset));
            var state = DailyModeState(modeId);
            state.Count = 0;
            state.NextClearTime = 0;
            state.StageResets++;
            return new JObject();
        }

        #region survival

        SurvivalRegion SurvivalZone(int difficulty)
        {
            SurvivalRegion region;
            if (!Md.SurvivalRegion.TryGetValue(difficulty, out region))
                throw ApiException.NotFound("No survival difficulty " + difficulty);
            if (region.MinPlayerLevel > P.Level)
                throw ApiException.NotAllowed("Survival needs level " + region.MinPlayerLevel);
            return region;
        }

        void ResetSurvival(int difficulty)
        {
            var survival = P.Daily.Survival;
            survival.Difficulty = difficulty;
            survival.Day = (int)P.Today;
            survival.RobotsStatus = new Dictionary<int, RobotInfo>();
            survival.EnemiesBeaten = new long[0];
            survival.CurrentEnemy = NewSurvivalEnemy(difficulty, 0);
            P.SurvivalInProgress = false;
        }

        /// <summary>A rival squad built from the player-usable robots, stronger with each one beaten.</summary>
        SurvivalEnemy NewSurvivalEnemy(int difficulty, int beaten)
        {
            var robots = new Dictionary<int, GamerRobot>();
            var pilots = new Dictionary<int, GamerPilot>();
            var families = Md.Robot.Values.Where(r => !r.EnemyOnly && r.Grade == 1).Select(r => r.FamilyId).Distinct().OrderBy(f => f).Take(Const.DECK_SIZE).ToList();
            var xpRow = Md.RobotLevel.OrderBy(l => l.Level).Skip(Math.Min(Md.RobotLevel.Count - 1, 2 * (difficulty + beaten))).FirstOrDefault();
            foreach (var family in families)
            {
                var robot = Md.Robot.Values.First(r => r.FamilyId == family && r.Grade == 1);
                robots[family] = new GamerRobot
                {
                    RobotBodyId = robot.Id, ObtainedAt = 0, CoreModuleIds = new int[0], Xp = xpRow == null ? 0 : xpRow.Xp, OSVer = 1, BaseHP = robot.Hp, AiId = 0,
                    Skills = Md.RobotSkill.Values.Where(s => s.FamilyId == family).ToDictionary(s => s.Slot, s => new GamerRobotSkill { SkillId = s.Id, Level = 1 }),
                };
            }
            var deck = new Deck(Const.DeckTypeID[Const.DeckType.SURVIVAL]);
            for (int i = 0; i < families.Count; i++)
            {
                deck.RobotFamilyIds[i] = families[i];
                var pilot = Md.Pilot.Values.FirstOrDefault(p => p.FamilyId == families[i] && p.Grade == 1);
                if (pilot != null)
                {
                    deck.PilotIds[i] = pilot.FamilyId;
                    pilots[pilot.FamilyId] = new GamerPilot { PilotId = pilot.Id, ObtainedAt = 0, Skills = Md.PilotSkill.Values.Where(s => s.FamilyId == pilot.FamilyId).ToDictionary(s => s.Slot.ToString(), s => new GamerPilotSkill { SkillId = s.Id, Level = 1 }) };
                }
            }
            return new SurvivalEnemy
            {
                ID = 900000 + difficulty * 100 + beaten,
                Nickname = "Rival " + (beaten + 1),
                Level = P.Level + beaten,
                Deck = deck,
                RobotsStatus = new Dictionary<int, RobotInfo>(),
                Robots = robots,
                Pilots = pilots,
            };
        }

        JToken SurvivalDifficulty(Request req)
        {
            int difficulty = req.Int("difficulty");
            SurvivalZone(difficulty);
            if (P.Daily.Survival.Difficulty != difficulty || P.Daily.Survival.CurrentEnemy == null)
                ResetSurvival(difficulty);
            return new JObject();
        }

        JToken SurvivalReset(Request req)
        {
            int difficulty = req.Int("difficulty");
            SurvivalZone(difficulty);
            P.BuyCostPattern(Ids.SurvivalResetPattern, VipLimit(v => v.MaxSurvivalReset));
            ResetSurvival(difficulty);
            return new JObject();
        }

        JToken SurvivalStart(Request req)
        {
            var survival = P.Daily.Survival;
            var region = SurvivalZone(survival.Difficulty);
            var deck = CheckDeck(req.Obj<Deck>("deck"));
            if ((survival.EnemiesBeaten ?? new long[0]).Length >= region.StageIds.Count)
                throw ApiException.NotAllowed("Every rival of the zone is beaten today");
            foreach (var family in deck.RobotFamilyIds.Where(f => f != 0))
            {
                RobotInfo info;
                if (survival.RobotsStatus != null && survival.RobotsStatus.TryGetValue(family, out info) && info.HP <= 0)
                    throw ApiException.NotAllowed("Robot family " + family + " is destroyed");
            }
            if (survival.CurrentEnemy == null)
                survival.CurrentEnemy = NewSurvivalEnemy(survival.Difficulty, (survival.EnemiesBeaten ?? new long[0]).Length);
            deck.Id = Const.DeckTypeID[Const.DeckType.SURVIVAL];
            G.Decks[deck.Id] = deck;
            P.SurvivalInProgress = true;
            return new JObject();
        }

        /// <summary>
        /// Ends a survival stage: the robots keep the state they end in; a victory beats the rival
        /// (cash for each one beaten) and brings the next.
        /// </summary>
        JToken SurvivalComplete(Request req)
        {
            if (!P.SurvivalInProgress)
                throw ApiException.NotAllowed("No survival stage is being played");
            P.SurvivalInProgress = false;
            var survival = P.Daily.Survival;
            var region = SurvivalZone(survival.Difficulty);
            var outcome = (BattleResultType)req.IntOr("battleStatus", (int)BattleResultType.Defeat);
            var players = req.Obj<Dictionary<int, RobotInfo>>("playerSummary") ?? new Dictionary<int, RobotInfo>();
            var enemies = req.Obj<Dictionary<int, RobotInfo>>("enemySummary") ?? new Dictionary<int, RobotInfo>();
            var status = survival.RobotsStatus ?? new Dictionary<int, RobotInfo>();
            foreach (var pair in players)
                status[pair.Key] = pair.Value;
            survival.RobotsStatus = status;
            int beaten = (survival.EnemiesBeaten ?? new long[0]).Length;
            int stageId = region.StageIds[Math.Min(beaten, region.StageIds.Count - 1)];
            int cashBefore = P.ItemCount(Ids.Cash);
            var rewards = new JArray();
            if (outcome == BattleResultType.Victory && survival.CurrentEnemy != null)
            {
                survival.EnemiesBeaten = (survival.EnemiesBeaten ?? new long[0]).Concat(new[] { survival.CurrentEnemy.ID }).ToArray();
                int cash = 200 * (beaten + 1) * Math.Max(1, survival.Difficulty);
                P.AddItem(Ids.Cash, cash);
                rewards.Add(new JObject { { "rewardId", 0 }, { "productType", (int)Const.ProductType.Item }, { "productId", Ids.Cash }, { "quantity", cash } });
                survival.CurrentEnemy = survival.EnemiesBeaten.Length < region.StageIds.Count ? NewSurvivalEnemy(survival.Difficulty, survival.EnemiesBeaten.Length) : null;
                P.CountMission(Ids.MissionStageClear, 0, 1);
            }
            else if (survival.CurrentEnemy != null)
            {
                var enemyStatus = survival.CurrentEnemy.RobotsStatus ?? new Dictionary<int, RobotInfo>();
                foreach (var pair in enemies)
                    enemyStatus[pair.Key] = pair.Value;
                survival.CurrentEnemy.RobotsStatus = enemyStatus;
            }
            bool won = outcome == BattleResultType.Victory;
            return new JObject
            {
                { "outcome", (int)outcome }, { "stageId", stageId }, { "regionId", region.Id }, { "worldId", 0 },
                { "stars", won ? 1 : 0 }, { "oldStars", 0 }, { "xp", 0 }, { "is_levelup", false },
                { "stageCleared", won }, { "stageFirstClear", won }, { "regionCleared", survival.CurrentEnemy == null }, { "regionFirstClear", won && survival.CurrentEnemy == null },
                { "worldCleared", false }, { "worldFirstClear", false },
                { "gold", CashContents(cashBefore) }, { "rewards", rewards }, { "loot", new JArray() }, { "secretStores", new JArray() },
                { "units", new JObject { { "robots", new JArray() } } },
            };
        }

        #endregion
    }
}
