// Stand-in for the game server: the game's API paths, each answered from the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    /// <summary>
    /// The API: one handler for each path that the game's services call (their request classes
    /// give the path and body, their response classes the answer). A handler checks the game's
    /// rules against the player's state, changes the state, and answers; the server adds the
    /// model patches that carry the change to the client.
    /// </summary>
    public partial class Api
    {
        readonly Server _server;

        public Api(Server server)
        {
            _server = server;
        }

        Player P { get { return _server.Player; } }
        MasterData Md { get { return _server.MasterData; } }
        Gamer G { get { return _server.Player.Gamer; } }

        public void Register()
        {
            var r = _server;
            // Start-up.
            r.Route("gamer/prelogin", Shape.Plain, PreLogin);
            r.Route("gamer/login", Shape.Flat, Login);
            r.Route("tutorial/step", Shape.Sync, TutorialStep);
            // The gamer.
            r.Route("gamer/campaignEnergyBoost", Shape.Sync, req => EnergyBoost(req, false));
            r.Route("gamer/battleEnergyBoost", Shape.Sync, req => EnergyBoost(req, true));
            r.Route("gamer/nickname", Shape.Sync, Nickname);
            r.Route("news/markread", Shape.Sync, NewsMarkRead);
            r.Route("news/markallread", Shape.Sync, NewsMarkAllRead);
            r.Route("triggerBonus", Shape.Sync, TriggerBonus);
            r.Route("bank/transactionDone", Shape.Sync, BankTransactionDone);
            // Gifts.
            r.Route("gift/list", Shape.Sync, GiftList);
            r.Route("gift/claim", Shape.Sync, GiftClaim);
            r.Route("gift/claimAll", Shape.Sync, GiftClaimAll);
            // Missions.
            r.Route("mission/claim", Shape.Sync, MissionClaim);
            r.Route("mission/claimAll", Shape.Sync, MissionClaimAll);
            // Stores and purchases.
            r.Route("store/available", Shape.Sync, StoresAvailable);
            r.Route("store/items", Shape.Sync, StoreItems);
            r.Route("purchase/storeBucketItem", Shape.Sync, PurchaseStoreItem);
            r.Route("purchase/refreshStore", Shape.Sync, PurchaseStoreRefresh);
            r.Route("purchase/energy", Shape.Sync, PurchaseEnergy);
            r.Route("purchase/softCurrency", Shape.Sync, PurchaseSoftCurrency);
            r.Route("purchase/skillPoint", Shape.Sync, PurchaseSkillPoint);
            // Gacha.
            r.Route("gacha", Shape.Sync, GachaList);
            r.Route("gacha/listOffers", Shape.Sync, GachaOffers);
            r.Route("gacha/spin", Shape.Sync, GachaSpin);
            // Robots, pilots, skills, core modules, AI chips.
            r.Route("robot/unlock", Shape.Sync, RobotUnlock);
            r.Route("robot/upgrade", Shape.Sync, RobotUpgrade);
            r.Route("robot/upgradeos", Shape.Sync, RobotUpgradeOS);
            r.Route("robot/useconsumable", Shape.Sync, RobotUseConsumable);
            r.Route("skill/robot/levelup", Shape.Sync, RobotSkillLevelUp);
            r.Route("pilots/unlock", Shape.Sync, PilotUnlock);
            r.Route("pilots/upgrade", Shape.Sync, PilotUpgrade);
            r.Route("skill/pilot/levelup", Shape.Sync, PilotSkillLevelUp);
            r.Route("coremodule/equip", Shape.Sync, CoreModuleEquip);
            r.Route("coremodule/craft", Shape.Sync, CoreModuleCraft);
            r.Route("ai/equip", Shape.Sync, AiEquip);
            r.Route("ai/unequip", Shape.Sync, AiUnequip);
            // Story mode.
            r.Route("stage/start", Shape.Patches, StageStart);
            r.Route("stage/complete", Shape.Sync, StageComplete);
            r.Route("raid/perform", Shape.Sync, Raid);
            r.Route("dailyprogress/stage/clear/reset", Shape.Sync, StageClearReset);
            r.Route("dailyprogress/mode/clear/reset", Shape.Sync, ModeClearReset);
            // Survival.
            r.Route("dailyprogress/survival/difficulty", Shape.Sync, SurvivalDifficulty);
            r.Route("dailyprogress/survival/reset", Shape.Sync, SurvivalReset);
            r.Route("survival/start", Shape.Sync, SurvivalStart);
            r.Route("survival/complete", Shape.Sync, SurvivalComplete);
            // Arena.
            RegisterArena();
        }

        #region start-up

        JToken PreLogin(Request req)
        {
            var token = req.Str("token");
            if (string.IsNullOrEmpty(token))
                throw new ApiException(401, ErrorCodes.SessionExpired, "Unauthorized", "No platform token");
            P.Token = token;
            return new JObject
            {
                { "activeUser", P.Exists },
                { "masterDataVersion", MasterDataFactory.Version },
                { "masterDataUrl", _server.MasterDataUrl },
            };
        }

        /// <summary>Signs in, making the gamer when the user has none; answers all of the player's models.</summary>
        JToken Login(Request req)
        {
            var token = req.Str("token");
            if (string.IsNullOrEmpty(token))
                throw new ApiException(401, ErrorCodes.SessionExpired, "Unauthorized", "No platform token");
            P.Token = token;
            P.Exists = true;
            _server.LoggedIn = true;
            P.StartDay();
            P.ExpireGifts();
            return new JObject
            {
                { "GamerSync", Wire.ToJson(P.Sync()) },
                { "Gamer", Wire.ToJson(P.Gamer) },
                { "CampaignProgress", Wire.ToJson(P.Campaign) },
                { "GamerProgressDaily", Wire.ToJson(P.Daily) },
                { "EventStatus", Wire.ToJson(P.EventStatus) },
                { "GamerGifts", Wire.ToJson(P.Gifts) },
                { "ArenaRegistration", Wire.ToJson(P.Arena) },
                { "GamerEventProgress", Wire.ToJson(P.EventProgress) },
            };
        }

        JToken TutorialStep(Request req)
        {
            int step = req.Int("step");
            if (Md.TutorialStep.Count > 0 && !Md.TutorialStep.ContainsKey(step))
                throw ApiException.NotFound("No tutorial step " + step);
            if (!G.TutorialStepsCompleted.Contains(step))
                G.TutorialStepsCompleted = G.TutorialStepsCompleted.Concat(new[] { step }).OrderBy(s => s).ToArray();
            return new JObject();
        }

        #endregion

        #region the gamer

        /// <summary>Uses energy items: each gives its Value in energy, past the cap if need be.</summary>
        JToken EnergyBoost(Request req, bool arena)
        {
            int itemId = req.Int("boostId");
            int quantity = req.IntOr("quantity", 1);
            if (quantity <= 0)
                throw ApiException.BadRequest("Quantity must be positive");
            Item item;
            if (!Md.Item.TryGetValue(itemId, out item) || item.Type != (arena ? "Arena energy" : "Campaign energy"))
                throw ApiException.NotFound("No energy item " + itemId);
            if (P.ItemCount(itemId) < quantity)
                throw ApiException.NotAllowed(string.Format("Has {0} of item {1}", P.ItemCount(itemId), itemId));
            P.AddItem(itemId, -quantity);
            int gain = (int)item.Value * quantity;
            if (arena)
                P.SetArenaEnergy(Math.Min(P.ArenaEnergy + gain, P.KeyInt("max_max_arena_energy", 99)));
            else
                P.SetCampaignEnergy(Math.Min(P.CampaignEnergy + gain, P.KeyInt("max_max_campaign_energy", 999)));
            return new JObject();
        }

        static readonly Regex NicknamePattern = new Regex(@"^[\p{L}\p{N}_ ]{2,16}$");

        /// <summary>A name that isn't 2 to 16 letters, digits, spaces or underscores is refused with success false.</summary>
        JToken Nickname(Request req)
        {
            var nickname = req.Str("nickname");
            if (nickname == null || !NicknamePattern.IsMatch(nickname) || nickname.Trim().Length == 0)
                return new JObject { { "success", false }, { "result", new JObject() } };
            G.Nickname = nickname.Trim();
            return new JObject();
        }

        /// <summary>Gamer.News lists the news read.</summary>
        JToken NewsMarkRead(Request req)
        {
            var ids = req.Obj<int[]>("ids") ?? new int[0];
            foreach (var id in ids)
            {
                if (!Md.News.ContainsKey(id))
                    throw ApiException.NotFound("No news " + id);
            }
            G.News = G.News.Union(ids).OrderBy(i => i).ToArray();
            return new JObject();
        }

        JToken NewsMarkAllRead(Request req)
        {
            G.News = G.News.Union(Md.News.Keys).OrderBy(i => i).ToArray();
            return new JObject();
        }

        /// <summary>
        /// The login bonus: once a game day, the next day of each campaign of the group (day 1
        /// after the last) comes as gifts.
        /// </summary>
        JToken TriggerBonus(Request req)
        {
            var group = req.Str("group") ?? "LOGIN";
            if (!string.Equals(group, "LOGIN", StringComparison.OrdinalIgnoreCase))
                throw ApiException.NotFound("No bonus group " + group);
            var claimResults = new JArray();
            var claimGifts = new JArray();
            long today = P.Today;
            foreach (var campaign in Md.DailyBonusCampaign)
            {
                var days = Md.DailyBonusReward.Where(d => d.CampaignId == campaign.CampaignId).OrderBy(d => d.Day).ToList();
                if (days.Count == 0)
                    continue;
                DailyBonus state;
                var key = campaign.CampaignId.ToString();
                if (!G.DailyBonuses.TryGetValue(key, out state))
                {
                    state = new DailyBonus { Day = 0, StartAt = (int)Player.Now, LastClaimDay = -1 };
                    G.DailyBonuses[key] = state;
                }
                bool changed = state.LastClaimDay < today;
                claimResults.Add(new JObject { { "hasDayChanged", changed }, { "campaignId", campaign.CampaignId } });
                if (!changed)
                    continue;
                int day = state.Day % days.Max(d => d.Day) + 1;
                state.Day = day;
                state.LastClaimDay = (int)today;
                var reward = days.FirstOrDefault(d => d.Day == day);
                if (reward == null)
                    continue;
                foreach (var row in MasterDataFactory.RewardsOf(Md, reward.Id))
                {
                    var gift = P.AddGift(row.ProductType, row.ProductId, row.Quantity, string.Format("{0}: day {1}", campaign.Title, day));
                    claimGifts.Add(new JObject
                    {
                        { "id", gift.Id }, { "type", gift.Type }, { "value", gift.Value }, { "quantity", gift.Quantity },
                        { "msg", gift.Msg }, { "receivedAt", gift.ReceivedAt }, { "expireAt", gift.ExpireAt },
                    });
                }
            }
            return new JObject
            {
                { "dailyBonus", new JObject { { "claimResults", claimResults }, { "claimGifts", claimGifts } } },
                { "gamerGifts", Wire.ToJson(P.Gifts) },
            };
        }

        #endregion

        #region gifts

        JToken GiftList(Request req)
        {
            return new JObject { { "gifts", new JArray(P.Gifts.Gifts.Values.OrderBy(g => g.Id).Select(g => Wire.ToJson(g))) } };
        }

        JToken GiftClaim(Request req)
        {
            int id = req.Int("claimId");
            Gift gift;
            if (!P.Gifts.Gifts.TryGetValue(id.ToString(), out gift))
                throw ApiException.NotFound("No gift " + id);
            P.ClaimGift(gift);
            return new JObject { { "giftClaimedResult", new JArray(Wire.ToJson(gift)) } };
        }

        JToken GiftClaimAll(Request req)
        {
            var claimed = P.Gifts.Gifts.Values.OrderBy(g => g.Id).ToList();
            foreach (var gift in claimed)
                P.ClaimGift(gift);
            return new JObject { { "giftClaimedResult", new JArray(claimed.Select(g => Wire.ToJson(g))) } };
        }

        #endregion

        #region missions

        bool MissionUnlocked(Achievement a)
        {
            if (a.UnlockLevel > P.Level)
                return false;
            return a.UnlockedBy == 0 || G.LifetimeClaimedMissions.Contains(a.UnlockedBy);
        }

        bool MissionClaimed(Achievement a)
        {
            return (a.Daily ? G.DailyClaimedMissions : G.LifetimeClaimedMissions).Contains(a.Id);
        }

        int MissionProgress(Achievement a)
        {
            if (a.Type == Ids.MissionAllDaily)
                return G.DailyClaimedMissions.Count(id => id != a.Id);
            if (a.Type == 16)
            {
                FreeCampaignEnergy window;
                if (!Md.FreeCampaignEnergy.TryGetValue(a.Parameter, out window))
                    return 0;
                int hour = DateTimeOffset.FromUnixTimeSeconds(Player.Now).UtcDateTime.Hour;
                return hour >= window.StartHour && hour < window.EndHour ? a.Amount : 0;
            }
            var stats = a.Daily ? G.MissionDailyStats : G.MissionLifeTimeStats;
            Dictionary<int, int> byParameter;
            int count;
            if (stats.TryGetValue(a.Type, out byParameter) && byParameter.TryGetValue(a.__isset.parameter ? a.Parameter : 0, out count))
                return count;
            return 0;
        }

        int MissionRequired(Achievement a)
        {
            if (a.Type == Ids.MissionAllDaily)
                return Math.Max(Md.Achievement.Count(m => m.Daily && MissionUnlocked(m)) - 1, 0);
            return a.Amount;
        }

        bool Claimable(Achievement a)
        {
            return MissionUnlocked(a) && !MissionClaimed(a) && MissionProgress(a) >= MissionRequired(a);
        }

        /// <summary>Gives a mission's reward and XP and marks it claimed; true when a level was gained.</summary>
        bool Claim(Achievement a)
        {
            P.GrantReward(a.RewardId, true);
            if (a.Daily)
                G.DailyClaimedMissions = G.DailyClaimedMissions.Concat(new[] { a.Id }).ToArray();
            else
                G.LifetimeClaimedMissions = G.LifetimeClaimedMissions.Concat(new[] { a.Id }).ToArray();
            return P.AddPlayerXp(a.PlayerXp);
        }

        JToken MissionClaim(Request req)
        {
            int id = req.Int("id");
            var mission = Md.Achievement.FirstOrDefault(a => a.Id == id);
            if (mission == null)
                throw ApiException.NotFound("No mission " + id);
            if (MissionClaimed(mission))
                throw ApiException.NotAllowed("Mission " + id + " is claimed already");
            if (!Claimable(mission))
                throw ApiException.NotAllowed("Mission " + id + " is not complete");
            return new JObject { { "isLevelUp", Claim(mission) } };
        }

        JToken MissionClaimAll(Request req)
        {
            bool levelUp = false;
            // A claim can complete another mission (the daily all-clear), so claim until none is left.
            for (var next = Md.Achievement.FirstOrDefault(Claimable); next != null; next = Md.Achievement.FirstOrDefault(Claimable))
                levelUp |= Claim(next);
            return new JObject { { "isLevelUp", levelUp } };
        }

        #endregion

        #region stores and purchases

        /// <summary>
        /// The store's stock: one item of each of its buckets, drawn again at each of the store's
        /// refresh hours (or when bought).
        /// </summary>
        GamerStore Stock(Store store, bool force)
        {
            GamerStore state;
            G.stores.TryGetValue(store.Id.ToString(), out state);
            long now = Player.Now;
            long lastRefreshAt = LastRefreshAt(store, now);
            if (!force && state != null && state.LastRefreshTime >= lastRefreshAt && state.Items != null)
                return state;
            if (state == null)
            {
                state = new GamerStore { StoreId = store.Id, RefreshCount = 0 };
                G.stores[store.Id.ToString()] = state;
            }
            var items = new List<GamerStore.GamerStoreItem>();
            foreach (var bucket in Md.StoreBucket.Values.Where(b => b.StoreId == store.Id).OrderBy(b => b.Slot))
            {
                var choices = Md.StoreBucketItem.Where(i => i.StoreBucketId == bucket.Id).ToList();
                if (choices.Count > 0)
                    items.Add(new GamerStore.GamerStoreItem { ItemId = choices[P.Random.Next(choices.Count)].Id, Sold = false });
            }
            state.Items = items.ToArray();
            state.LastRefreshTime = (int)now;
            if (state.EndAt == 0 || !IsSecret(store))
                state.EndAt = (int)NextRefreshAt(store, now);
            return state;
        }

        bool IsSecret(Store store)
        {
            return Md.StageSecretStore.Values.Any(s => s.StoreId == store.Id);
        }

        static IEnumerable<long> RefreshTimes(Store store, long day)
        {
            var hours = store.RefreshHours == null || store.RefreshHours.Count == 0 ? new List<int> { 0 } : store.RefreshHours;
            return hours.Select(h => day * 86400 + h * 3600L);
        }

        static long LastRefreshAt(Store store, long now)
        {
            long day = now / 86400;
            return RefreshTimes(store, day - 1).Concat(RefreshTimes(store, day)).Where(t => t <= now).Max();
        }

        static long NextRefreshAt(Store store, long now)
        {
            long day = now / 86400;
            return RefreshTimes(store, day).Concat(RefreshTimes(store, day + 1)).Where(t => t > now).Min();
        }

        /// <summary>A secret store is open while the player has it, until its end.</summary>
        bool IsOpen(Store store)
        {
            if (store.MinPlayerLevel > P.Level)
                return false;
            if (!IsSecret(store))
                return true;
            GamerStore state;
            return G.stores.TryGetValue(store.Id.ToString(), out state) && state.EndAt > Player.Now;
        }

        Store FindStore(int id)
        {
            Store store;
            if (!Md.Store.TryGetValue(id, out store))
                throw ApiException.NotFound("No store " + id);
            return store;
        }

        JToken StoresAvailable(Request req)
        {
            var stores = new JArray();
            foreach (var store in Md.Store.Values.OrderBy(s => s.Id))
            {
                bool secret = IsSecret(store);
                bool open = IsOpen(store);
                if (secret && !open)
                    continue;
                if (open)
                    Stock(store, false);
                stores.Add(new JObject { { "id", store.Id }, { "locked", !open }, { "secret", secret } });
            }
            return new JObject { { "storeIds", stores } };
        }

        JToken StoreItems(Request req)
        {
            var store = FindStore(req.Int("store_id"));
            if (!IsOpen(store))
                throw ApiException.NotAllowed("Store " + store.Id + " is locked");
            var state = Stock(store, false);
            return new JObject { { "items", new JArray(state.Items.Select(i => new JObject { { "id", i.ItemId.ToString() }, { "sold", i.Sold } })) } };
        }

        JToken PurchaseStoreItem(Request req)
        {
            int id = req.Int("id");
            var item = Md.StoreBucketItem.FirstOrDefault(i => i.Id == id);
            if (item == null)
                throw ApiException.NotFound("No store item " + id);
            StoreBucket bucket;
            if (!Md.StoreBucket.TryGetValue(item.StoreBucketId, out bucket))
                throw ApiException.NotFound("No store bucket " + item.StoreBucketId);
            var store = FindStore(bucket.StoreId);
            if (!IsOpen(store))
                throw ApiException.NotAllowed("Store " + store.Id + " is locked");
            var state = Stock(store, false);
            var stocked = state.Items.FirstOrDefault(i => i.ItemId == id && !i.Sold);
            if (stocked == null)
                throw ApiException.NotAllowed("Item " + id + " is not for sale now");
            P.Pay(item.Payment, item.CurrencyId, item.Price);
            P.Grant((int)item.Type, item.ProductId, item.Quantity);
            stocked.Sold = true;
            P.CountMission(Ids.MissionStorePurchase, 0, 1);
            return new JObject { { "purchased", new JObject { { "itemId", id } } }, { "quantity", item.Quantity } };
        }

        int VipLimit(Func<VIPLevel, int> limit)
        {
            var vip = P.Vip;
            return vip == null ? 0 : limit(vip);
        }

        JToken PurchaseStoreRefresh(Request req)
        {
            var store = FindStore(req.Int("storeId"));
            if (!IsOpen(store))
                throw ApiException.NotAllowed("Store " + store.Id + " is locked");
            var cost = P.BuyCostPattern(store.CostPatternId, VipLimit(v => v.MaxShopRestock));
            var state = Stock(store, true);
            state.RefreshCount++;
            int count;
            P.NextCost(store.CostPatternId, out count);
            return new JObject { { "purchased", new JObject { { "patternId", store.CostPatternId }, { "count", count } } }, { "quantity", cost.Quantity } };
        }

        JToken PurchaseEnergy(Request req)
        {
            int pattern = req.Int("patternId");
            if (pattern == Ids.CampaignEnergyPattern)
            {
                var cost = P.BuyCostPattern(pattern, VipLimit(v => v.MaxEnergyPurchase));
                P.SetCampaignEnergy(Math.Min(P.CampaignEnergy + cost.Quantity, P.KeyInt("max_max_campaign_energy", 999)));
            }
            else if (pattern == Ids.ArenaEnergyPattern)
            {
                var cost = P.BuyCostPattern(pattern, VipLimit(v => v.MaxEnergyPurchase));
                P.SetArenaEnergy(Math.Min(P.ArenaEnergy + cost.Quantity, P.KeyInt("max_max_arena_energy", 99)));
            }
            else
                throw ApiException.NotFound("No energy cost pattern " + pattern);
            return new JObject();
        }

        /// <summary>Grants the bank purchases that billing has paid: their credits, and the SKU in the purchase history.</summary>
        JToken BankTransactionDone(Request req)
        {
            if (P.PaidBankPurchases.Count == 0)
                throw ApiException.NotFound("No paid bank transaction");
            foreach (var paid in P.PaidBankPurchases)
            {
                var item = Md.ASCStoreItem.Values.FirstOrDefault(i => i.Sku == paid.Key);
                if (item == null)
                    throw ApiException.NotFound("No bank item " + paid.Key);
                P.Credits += paid.Value;
                G.GamerASCPurchaseHistory[paid.Key] = new GamerASCPurchaseHistory { Repeat = item.Repeat, BonusCard = item.BonusCard, LastBoughtAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            }
            P.PaidBankPurchases.Clear();
            return new JObject();
        }

        /// <summary>Cash for credits (hard currency): quantity purchases, each at the pattern's next step.</summary>
        JToken PurchaseSoftCurrency(Request req)
        {
            int pattern = req.Int("patternId");
            if (pattern != Ids.CashPattern)
                throw ApiException.NotFound("No cash cost pattern " + pattern);
            int times = Math.Max(1, req.IntOr("quantity", 1));
            for (int i = 0; i < times; i++)
            {
                var cost = P.BuyCostPattern(pattern, VipLimit(v => v.MaxCashPurchase));
                P.AddItem(Ids.Cash, cost.Quantity);
            }
            return new JObject();
        }

        JToken PurchaseSkillPoint(Request req)
        {
            int pattern = req.Int("patternId");
            if (pattern != Ids.SkillPointPattern)
                throw ApiException.NotFound("No skill point cost pattern " + pattern);
            var cost = P.BuyCostPattern(pattern, VipLimit(v => v.MaxSkillPointPurchase));
            P.SetSkillPoints(P.SkillPoints + cost.Quantity);
            int count;
            P.NextCost(pattern, out count);
            return new JObject { { "purchased", new JObject { { "patternId", pattern }, { "count", count } } }, { "quantity", cost.Quantity } };
        }

        #endregion

        #region gacha

        static int SpinCount(ThriftMasterData.GachaOffer offer)
        {
            return offer.Price > 0 && offer.Name != null && offer.Name.StartsWith("Ten", StringComparison.OrdinalIgnoreCase) ? 10 : 1;
        }

        static bool IsFree(ThriftMasterData.GachaOffer offer) { return offer.Price == 0; }

        /// <summary>The gacha as the server describes it to the client, with its offers' state for the player.</summary>
        JObject ServerGacha(ThriftMasterData.Gacha gacha)
        {
            var products = Md.GachaBucket.Where(b => b.GachaBucketId == gacha.GeneralBucketId).ToList();
            var featured = products.Where(b => b.Type == (int)Const.ProductType.Robot || b.Type == (int)Const.ProductType.Pilot).ToList();
            var offers = new JArray();
            int order = 0;
            int firstPaid = Md.GachaOffer.Where(o => o.GachaId == gacha.Id && !IsFree(o)).Select(o => o.Id).DefaultIfEmpty(0).Min();
            foreach (var offer in Md.GachaOffer.Where(o => o.GachaId == gacha.Id).OrderBy(o => o.Id))
            {
                bool free = IsFree(offer);
                long cooldown;
                P.OfferCooldowns.TryGetValue(offer.Id, out cooldown);
                int drawsToday;
                P.OfferDrawsToday.TryGetValue(offer.Id, out drawsToday);
                offers.Add(new JObject
                {
                    { "id", offer.Id }, { "name", offer.Name }, { "description", offer.Name }, { "expireAt", 0 },
                    { "maxBatchOfferClaim", 1 }, { "displayOrder", ++order }, { "showConfirmationPopup", free ? "false" : "true" },
                    { "startAt", 0 }, { "endAt", 0 }, { "startHour", 0 }, { "endHour", 24 },
                    { "currencyId", offer.CurrencyId }, { "priority", order }, { "prefabFilepath", "" }, { "gachaWeightId", 0 },
                    { "price", offer.Price }, { "oldPrice", offer.OldPrice },
                    { "paymentType", offer.CurrencyId == Ids.Credits ? (int)Const.PaymentType.HardCurrency : (int)Const.PaymentType.SoftCurrency },
                    { "offerClaimLimit", free ? 1 : 0 }, { "spinCount", SpinCount(offer) }, { "nextOfferId", 0 },
                    { "offerClaimLimitType", free ? 1 : 0 }, { "gachaId", gacha.Id },
                    { "availableSpinCount", free ? Math.Max(0, 1 - drawsToday) : 999 },
                    { "previewsProducts", new JArray(featured.Select(b => new JObject { { "productType", b.Type }, { "productId", b.ProductId } })) },
                    { "extras", new JArray() }, { "primary", offer.Id == firstPaid },
                    { "cooldown", free ? (cooldown > Player.Now ? cooldown : 0) : 0 }, { "type", 0 },
                });
            }
            return new JObject
            {
                { "id", gacha.Id }, { "name", gacha.Name }, { "bgImageId", 1 }, { "cellBgImageId", 1 }, { "description", gacha.Description },
                { "gachaType", 0 }, { "startAt", 0 }, { "endAt", gacha.EndAt }, { "expireAt", gacha.EndAt }, { "displayOrder", gacha.Id },
                { "gachaTab", "recruit" }, { "gachaOffers", offers }, { "featured", true }, { "VIPLevelReq", 0 },
                { "storeBannerID", gacha.StoreBannerID },
                { "featuredBucketIDs", new JArray(featured.Select(b => new JObject { { "productType", b.Type }, { "productId", b.ProductId } })) },
                { "generalBucketIDs", new JArray(products.Select(b => new JObject { { "productType", b.Type }, { "productId", b.ProductId } })) },
            };
        }

        IEnumerable<ThriftMasterData.Gacha> AvailableGachaList()
        {
            long now = Player.Now;
            return Md.Gacha.Values.Where(g => g.UnlockLevel <= P.Level && (g.EndAt == 0 || g.EndAt > now)).OrderBy(g => g.Id);
        }

        JObject AvailableGachas()
        {
            var all = new JObject();
            foreach (var gacha in AvailableGachaList())
                all[gacha.Id.ToString()] = ServerGacha(gacha);
            return all;
        }

        JToken GachaList(Request req)
        {
            return new JObject { { "availableGachas", AvailableGachas() } };
        }

        ThriftMasterData.Gacha FindGacha(int id)
        {
            var gacha = AvailableGachaList().FirstOrDefault(g => g.Id == id);
            if (gacha == null)
                throw ApiException.NotFound("No gacha " + id + " open");
            return gacha;
        }

        JToken GachaOffers(Request req)
        {
            var gacha = FindGacha(req.Int("gacha_id"));
            return new JObject { { "gacha", ServerGacha(gacha) }, { "availableGachas", AvailableGachas() } };
        }

        /// <summary>
        /// Draws the offer's spin count from the gacha's bucket, each product equally likely, and
        /// gives them. The free offer is once a game day.
        /// </summary>
        JToken GachaSpin(Request req)
        {
            int offerId = req.Int("offerId");
            var offer = Md.GachaOffer.FirstOrDefault(o => o.Id == offerId);
            if (offer == null)
                throw ApiException.NotFound("No gacha offer " + offerId);
            var gacha = FindGacha(offer.GachaId);
            if (IsFree(offer))
            {
                long cooldown;
                int drawsToday;
                P.OfferDrawsToday.TryGetValue(offer.Id, out drawsToday);
                if (drawsToday >= 1 || (P.OfferCooldowns.TryGetValue(offer.Id, out cooldown) && cooldown > Player.Now))
                    throw ApiException.LimitReached("The free draw is used today");
                P.OfferCooldowns[offer.Id] = P.NextDayAt;
            }
            else
            {
                P.Pay(offer.CurrencyId == Ids.Credits ? Const.PaymentType.HardCurrency : Const.PaymentType.SoftCurrency, offer.CurrencyId, offer.Price);
            }
            int draws;
            P.OfferDrawsToday.TryGetValue(offer.Id, out draws);
            P.OfferDrawsToday[offer.Id] = draws + 1;

            var bucket = Md.GachaBucket.Where(b => b.GachaBucketId == gacha.GeneralBucketId).ToList();
            if (bucket.Count == 0)
                throw ApiException.NotFound("Gacha " + gacha.Id + " has an empty bucket");
            var results = new JArray();
            int spins = SpinCount(offer);
            for (int i = 0; i < spins; i++)
            {
                var product = bucket[P.Random.Next(bucket.Count)];
                int quantity = product.Type == (int)Const.ProductType.Robot || product.Type == (int)Const.ProductType.Pilot ? 1 : 5;
                P.Grant(product.Type, product.ProductId, quantity);
                results.Add(new JObject { { "productType", product.Type }, { "productId", product.ProductId }, { "quantity", quantity } });
            }
            P.CountMission(Ids.MissionGachaDraw, 0, spins);
            return new JObject
            {
                { "gachaResult", results },
                { "gachaExtraResult", new JArray() },
                { "gacha", ServerGacha(gacha) },
                { "availableGachas", AvailableGachas() },
            };
        }

        #endregion
    }
}
