/*
 * Drives the game's client services against a local HttpListener that records every request and
 * answers with whatever each test sets. It then checks the paths and bodies sent and the models
 * the answers leave behind. Each test gets a fresh server on a free loopback port; the constructor
 * and Dispose both reset the engine and the shared model store, and Dispose restores the two
 * AppConfig server settings. Answers reach the services only as frames run, so every test steps
 * frames through Wait until its callback fires. The last four tests need no server and check
 * energy, price, upgrade and deck rules on models built from the master-data fixture.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Services;
using BridaFen.Supernova.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Thrift;
using ThriftMasterData;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// The game server's services as the game calls them, against a small HTTP server of the test's
    /// own on a loopback port, and the gamer's and the deck's rules on the models they leave.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        /// <summary>One request as the server saw it.</summary>
        class Hit
        {
            /// <summary>
            /// Path is the URL's absolute path without its query, so Answer lambdas compare it
            /// against strings such as "/gamer/prelogin".
            /// </summary>
            public string Path, Body;
            /// <summary>
            /// The request's own header collection, kept after the response closes; the master data
            /// test reads the version header from it.
            /// </summary>
            public NameValueCollection Headers;
        }

        /// <summary>
        /// Answers each request with Answer(hit) and Status: a string goes out as JSON, bytes as
        /// they are, null as a 404.
        /// </summary>
        sealed class TestServer : IDisposable
        {
            /// <summary>
            /// Dispose closes this listener, which makes the blocked GetContext in Serve throw and
            /// so ends the serving thread.
            /// </summary>
            readonly HttpListener _listener = new HttpListener();
            public readonly ConcurrentQueue<Hit> Hits = new ConcurrentQueue<Hit>();
            /// <summary>
            /// Volatile because tests swap the lambda on their own thread while Serve reads it on
            /// the listener thread; the default null answer turns every request into an empty 404.
            /// </summary>
            public volatile Func<Hit, object> Answer = hit => null;
            /// <summary>
            /// Applied only when Answer returns non-null; tests set 400 to have the services see a
            /// refusal, then set 200 again.
            /// </summary>
            public volatile int Status = 200;
            public readonly string Url;

            public TestServer()
            {
                // Binding port 0 lets the OS pick a free port; the probe is stopped at once so
                // HttpListener can take that port under an http prefix.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                // The trailing slash is required of HttpListener prefixes, and tests append paths
                // such as "md/12.bin" straight onto Url.
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // A background thread, so the test process can exit even while this loop is
                // blocked waiting for a request.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    // GetContext blocks until a request arrives; once Dispose has closed the
                    // listener it throws, and returning is the only way the loop ends.
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }
                    var hit = new Hit { Path = context.Request.Url.AbsolutePath, Headers = context.Request.Headers };
                    // The body is read in full before Answer runs, so both the answer and the
                    // later asserts can inspect it.
                    using (var reader = new StreamReader(context.Request.InputStream))
                        hit.Body = reader.ReadToEnd();
                    // Enqueued before answering, so by the time a service's callback fires its hit
                    // is already in Hits and Hits.Last() is the request just answered.
                    Hits.Enqueue(hit);
                    var answer = Answer(hit);
                    // A byte array goes out unchanged, a string as UTF-8, and null as an empty
                    // body.
                    var bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(answer as string ?? "");
                    // Status 400 with a JSON answer gives 400, but a null answer is always 404
                    // whatever Status holds.
                    context.Response.StatusCode = answer == null ? 404 : Status;
                    context.Response.ContentType = answer is string ? "application/json" : "application/octet-stream";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing sends the response; the client's callback cannot fire until it does.
                    context.Response.Close();
                }
            }

            public void Dispose() { _listener.Close(); }
        }

        readonly TestServer _server = new TestServer();
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the settings from
        /// before InitializeServerEnvironment points them at the test server, and Dispose puts them
        /// back.
        /// </summary>
        readonly string _gameServer = AppConfig.gameServer, _urlConfigUrl = AppConfig.urlConfigUrl;

        /// <summary>
        /// Every access goes through Instance, because ClearModels nulls its backing field between
        /// tests.
        /// </summary>
        static SuperNovaModelManager Models { get { return SuperNovaModelManager.Instance; } }

        public ServicesTests()
        {
            // State from an earlier test is cleared before the server environment is aimed at this
            // test's URL, which has to happen before any service reads AppConfig.
            Engine.Reset();
            ClearModels();
            AppConfig.InitializeServerEnvironment(_server.Url);
        }

        public void Dispose()
        {
            Engine.Reset();
            ClearModels();
            _server.Dispose();
            AppConfig.gameServer = _gameServer;
            AppConfig.urlConfigUrl = _urlConfigUrl;
        }

        /// <summary>The shared models outlive Engine.Reset: each test starts without any.</summary>
        static void ClearModels()
        {
            // The field is private and static, hence reflection; the null target sets the static
            // field. If it is renamed, GetField returns null and this line throws.
            typeof(SuperNovaModelManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>What StartupService.ServerSelected does first: the server client (internal) starts on AppConfig.gameServer.</summary>
        static void StartServerClient()
        {
            // The client type is internal, so it is looked up by name in the assembly that holds
            // LoginService.
            var type = typeof(LoginService).Assembly.GetType("BridaFen.Robocon.App.Services.RoboconSupernovaService");
            // Singleton<> closed over that type yields its instance; Initialize takes whatever
            // AppConfig.gameServer holds at that moment, so this must run after the constructor
            // has set the server.
            var client = typeof(Singleton<>).MakeGenericType(type).GetProperty("instance").GetValue(null);
            type.GetMethod("Initialize").Invoke(client, null);
        }

        /// <summary>Runs frames, sleeping a little between them, until the condition holds.</summary>
        static void Wait(Func<bool> condition)
        {
            // Ten seconds of wall-clock time, not a frame count, so a slow machine runs fewer
            // frames before the test fails.
            var until = DateTime.UtcNow.AddSeconds(10);
            // The condition is checked before each frame, so one that already holds runs no frame
            // at all.
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                // Answers are delivered to callbacks on frames, so without RunFrame a condition
                // that waits for them would never change.
                Engine.RunFrame();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Turns the loose JSON written in tests, with unquoted keys and single quotes, into strict
        /// compact JSON: {success:true} becomes {"success":true}.
        /// </summary>
        static string Json(string loose) { return JToken.Parse(loose).ToString(Formatting.None); }

        static T Read<T>(string loose) { return JsonConvert.DeserializeObject<T>(Json(loose)); }

        static CostPattern Price(int count, int cost)
        {
            // Every row shares pattern 4 and currency 71201, so Fixture's three rows form one
            // ladder: 50, 100 and 200 for the first, second and third purchase.
            return new CostPattern { PatternId = 4, Count = count, Cost = cost, CurrencyId = 71201, Payment = Const.PaymentType.SoftCurrency };
        }

        /// <summary>Master data: two VIP levels, a rising price, two robot families and a core module recipe.</summary>
        static MasterData Fixture()
        {
            // The VIP levels are listed with level 1 before level 0, and the energy test still
            // expects levels chosen by points; the recharge time of 300 is what that test
            // multiplies by.
            return new MasterData
            {
                KeyValue = new Dictionary<string, KeyValue> { { "campaign_energy_recharge_time", new KeyValue { Value = "300" } } },
                VIPLevel = new List<VIPLevel>
                {
                    new VIPLevel { Level = 1, Points = 100, MaxEnergyPurchase = 5, MaxSkillPoints = 30, MaxCashPurchase = 3 },
                    new VIPLevel { Level = 0, Points = 0, MaxEnergyPurchase = 2, MaxSkillPoints = 20, MaxCashPurchase = 1 },
                },
                CostPattern = new List<CostPattern> { Price(1, 50), Price(2, 100), Price(3, 200) },
                RobotModule = new Dictionary<int, RobotModule> { { 500, new RobotModule { Id = 500 } } },
                Robot = new Dictionary<int, ThriftMasterData.Robot>
                {
                    { 1, new ThriftMasterData.Robot { Id = 1, FamilyId = 10, ReqModule = 500, UpgradeModuleCount = 5, BuildModuleCount = 3 } },
                    { 2, new ThriftMasterData.Robot { Id = 2, FamilyId = 20, ReqModule = 500, UpgradeModuleCount = 5, BuildModuleCount = 3 } },
                },
                CoreModule = new Dictionary<int, CoreModule>
                {
                    { 30, new CoreModule { Id = 30, Cost = 40, IsCraftable = true, SourceCoreModules = new List<int> { 7, 7, 9 } } },
                },
            };
        }

        [Fact]
        public void PreLoginAndLoginStoreTheGamer()
        {
            // Every path other than prelogin gets the login answer, which carries the three models
            // the game stores.
            _server.Answer = hit => hit.Path == "/gamer/prelogin"
                ? Json("{success:true,result:{activeUser:true,masterDataVersion:5,masterDataUrl:'http://md/5.bin'}}")
                : Json("{success:true,GamerSync:{_id:7,maxEnergy:30},Gamer:{_id:7,nickname:'Ann'},GamerGifts:{_id:7,gifts:{}}}");
            var lcd = Singleton<LCDService>.instance;
            lcd.InitLCD();
            // The token is awaited first because both requests must carry it in their body, as the
            // asserts after login check.
            Wait(() => lcd.Token != null);
            StartServerClient();
            var login = new LoginService();
            int version = 0;
            string url = null;
            bool loggedIn = false;
            login.OnLogin += () => loggedIn = true;

            // The callback receives the version and URL from the prelogin result; HasActiveUser
            // comes from the same answer's activeUser.
            login.PreLogin((v, u) => { version = v; url = u; });
            Wait(() => version != 0);
            Assert.Equal(5, version);
            Assert.True(login.HasActiveUser);
            Assert.Equal("http://md/5.bin", url);
            login.Login();
            Wait(() => loggedIn);

            var hits = _server.Hits.ToArray();
            // Exactly two requests, in this order: login does not send prelogin again.
            Assert.Equal(new[] { "/gamer/prelogin", "/gamer/login" }, hits.Select(h => h.Path));
            Assert.All(hits, h => Assert.Equal(lcd.Token, (string)JObject.Parse(h.Body)["token"]));
            Assert.Equal("Ann", Models.Get<Gamer>().Nickname);
            Assert.Equal(30, Models.Get<GamerSync>().MaxEnergy);
            Assert.NotNull(Models.Get<GamerGifts>().Gifts);
        }

        [Fact]
        public void MasterDataLoadsFromTheBytesTheServerSends()
        {
            byte[] bytes;
            // Save reports success as null and fills bytes with the serialized fixture in
            // SecureMode.None, which the service loads as sent.
            Assert.Null(ThriftUtility.Save(Fixture(), "fixture", out bytes, ThriftUtility.SecureMode.None));
            // Only the exact version path gets the bytes; the object cast gives both branches one
            // type.
            _server.Answer = hit => hit.Path == "/md/12.bin" ? (object)bytes : Json("{success:true,result:{}}");
            StartServerClient();
            bool loaded = false;
            Singleton<MasterDataService>.instance.OnComplete += () => loaded = true;

            // 12 must match the version header checked at the end.
            Singleton<MasterDataService>.instance.MasterDataGetRequest(12, _server.Url + "md/12.bin");
            Wait(() => loaded);

            Assert.Equal(300, KeyValue.GetIntValue("campaign_energy_recharge_time"));
            // 300 comes from the fixture's KeyValue; 150 VIP points clear level 1's 100, so the
            // cap is level 1's MaxEnergyPurchase of 5.
            Assert.Equal(5, new Gamer { VipPoints = 150 }.MaxEnergyPurchase);
            // The server client now names that version on every request, so the server can tell it is outdated.
            bool answered = false;
            // Any request would carry the header; MarkAllRead serves as one.
            NewsService.instance.MarkAllRead(() => answered = true);
            Wait(() => answered);
            Assert.Equal("12", _server.Hits.Last().Headers[SupernovaRestClient.MasterDataVersionHeader]);
        }

        [Fact]
        public void UrlConfigPicksTheServerForThisClientsVersion()
        {
            AppConfig.urlConfigUrl = _server.Url + "url-config.json";
            // Three versions: 9.0, 2.1 with two environments, and 1.0; the test expects the 2.1
            // entry to be chosen.
            _server.Answer = hit => Json(@"{urlConfig:[
                {version:'9.0',urls:[{env:'Production',url:'http://future'}]},
                {version:'2.1',urls:[{env:'Sandbox',url:'http://sandbox'},{env:'Production',url:'http://current'}]},
                {version:'1.0',urls:[{env:'Production',url:'http://old'}]}]}");
            var service = Singleton<UrlConfigService>.instance;
            int completed = 0, failed = 0;
            service.OnComplete += () => completed++;
            service.OnError += () => failed++;

            service.UrlConfigGetRequest();
            Wait(() => completed == 1);
            // The config is applied only after it has loaded; 2.1's Production url wins over
            // Sandbox, which is listed first.
            AppConfig.SetDefaultServer();
            Assert.Equal("http://current", AppConfig.gameServer);
            // The environments come back in the order the 2.1 entry lists them.
            Assert.Equal(new[] { "Sandbox", "Production" }, service.ConfiguredEnvironments());

            // A config with no server yet for this version fails, as does one that is no config.
            _server.Answer = hit => Json("{urlConfig:[{version:'9.0',urls:[{env:'Production',url:'http://future'}]}]}");
            // The same service instance is reused, so the counters keep running: each failure adds
            // one to failed and completed must stay at 1.
            service.UrlConfigGetRequest();
            Wait(() => failed == 1);
            // A non-JSON string still goes out with status 200 and a JSON content type, so the
            // failure has to come from parsing it.
            _server.Answer = hit => "<html>";
            service.UrlConfigGetRequest();
            Wait(() => failed == 2);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void EachServicePostsItsRequestAndAppliesTheSyncedGamer()
        {
            StartServerClient();
            // Pattern 7's costCount holds 3, which the purchase call turns into count 4; _id 7
            // matches the '7' key in the patch below.
            Models.Set(Read<Gamer>("{_id:7,nickname:'Ann',vipPoints:0,costCount:{'7':{count:3}}}"));
            Models.Set(Read<GamerSync>("{_id:7,maxEnergy:30}"));
            Models.Set(Read<GamerGifts>("{_id:7,gifts:{}}"));
            int call = 0;
            // The lambda reads call when each request arrives, and the loop increments call first,
            // so the first answer carries giftCount 1 and vipPoints 101, the second 2 and 102, and
            // so on.
            _server.Answer = hit => Json("{success:true,result:{giftClaimedResult:[],GamerSync:{giftCount:" + call +
                "},modelUpdatedPatch:{gamer:{'7':[{op:'replace',path:'/vipPoints',value:" + (100 + call) + "}]}}}}");
            // Each entry holds the expected path, the properties its body must carry, and a call
            // that runs done when the service reports success.
            var calls = new[]
            {
                Tuple.Create("/arena/register", "{eventId:3,leagueId:2}", (Action<Action>)(done => ArenaService.instance.Register(3, 2, done))),
                Tuple.Create("/gacha/spin", "{offerId:11}", (Action<Action>)(done => GachaService.instance.SpinGacha(11, r => done()))),
                Tuple.Create("/gift/claim", "{claimId:12}", (Action<Action>)(done => GiftService.instance.ClaimGift(12, r => done()))),
                Tuple.Create("/gamer/nickname", "{nickname:'Neo'}", (Action<Action>)(done => GamerService.instance.ChangeNicknameService("Neo", done))),
                Tuple.Create("/coremodule/craft", "{module_id:21}", (Action<Action>)(done => CoreModuleService.instance.Craft(21, done))),
                Tuple.Create("/news/markread", "{ids:[5]}", (Action<Action>)(done => NewsService.instance.MarkRead(5, done))),
                Tuple.Create("/robot/upgrade", "{robot_id:31}", (Action<Action>)(done => RobotService.instance.Upgrade(31, done))),
                Tuple.Create("/pilots/upgrade", "{pilotId:41}", (Action<Action>)(done => PilotService.instance.Upgrade(41, done))),
                // The count is the purchases of the pattern made so far plus this one.
                Tuple.Create("/purchase/softCurrency", "{patternId:7,count:4,quantity:2}", (Action<Action>)(done => PurchaseService.instance.SoftCurrencyPurchase(7, 2, done))),
                Tuple.Create("/store/items", "{store_id:9}", (Action<Action>)(done => StoreService.instance.GetStoreItems(9, r => done()))),
                Tuple.Create("/dailyprogress/stage/clear/reset", "{stage_id:101}", (Action<Action>)(done =>
                {
                    // Subscribed before the request, since DailyStageClearReset takes no callback
                    // of its own.
                    StageService.instance.SubscribeOnceOnSuccess(done);
                    StageService.instance.DailyStageClearReset(101);
                })),
                Tuple.Create("/dailyprogress/survival/difficulty", "{difficulty:2}", (Action<Action>)(done => SurvivalService.instance.SetDifficulty(2, done))),
                Tuple.Create("/mission/claim", "{id:61}", (Action<Action>)(done => MissionService.instance.ClaimMission(61, r => done()))),
                Tuple.Create("/ai/equip", "{ai_id:71,robot_family_id:81}", (Action<Action>)(done => AIService.instance.Equip(71, 81, done))),
            };

            foreach (var c in calls)
            {
                call++;
                bool done = false;
                // Each call is awaited before the next, so Hits.Last() and the count belong to it.
                c.Item3(() => done = true);
                Wait(() => done);

                var hit = _server.Hits.Last();
                // One request per call: no service sends a second one.
                Assert.Equal(call, _server.Hits.Count);
                Assert.Equal(c.Item1, hit.Path);
                var body = JObject.Parse(hit.Body);
                // Only the listed properties are compared, so a body may carry more.
                foreach (var expected in JObject.Parse(c.Item2).Properties())
                    Assert.True(JToken.DeepEquals(expected.Value, body[expected.Name]), c.Item1 + " sent " + hit.Body);
                // The replace op under gamer id 7 sets vipPoints to 100 + call.
                Assert.True(100 + call == Models.Get<Gamer>().VipPoints, c.Item1 + " left the gamer unpatched");
                // giftCount comes from the answer's GamerSync, while maxEnergy, absent from it,
                // must keep 30: the sync is merged field by field, not swapped for a new object.
                Assert.True(call == Models.Get<GamerSync>().GiftCount, c.Item1 + " left the sync unapplied");
                Assert.Equal(30, Models.Get<GamerSync>().MaxEnergy);
            }
        }

        [Fact]
        public void ARefusedRequestReachesOnlyTheCallersErrorCallback()
        {
            StartServerClient();
            var errors = new List<string>();
            bool succeeded = false;
            _server.Status = 400;
            // A 400 with an error body: the error callback gets the body's errorCode and message,
            // giving "1003003 taken".
            _server.Answer = hit => Json("{errorCode:1003003,name:'NotUniqueName',message:'taken'}");
            GamerService.instance.ChangeNicknameService("Neo", () => succeeded = true, (code, message) => errors.Add(code + " " + message));
            Wait(() => errors.Count == 1);

            // An answer that says no is refused too, with code 200.
            _server.Status = 200;
            _server.Answer = hit => Json("{success:false,result:{}}");
            // The success callback is null here, and the refusal must still reach the error
            // callback.
            GamerService.instance.ChangeNicknameService("Neo", null, (code, message) => errors.Add(code + " " + message));
            Wait(() => errors.Count == 2);

            // A refusal sent with 200 has no error code, so the code is the HTTP status and the
            // message is the service's own text for a nickname.
            Assert.Equal(new[] { "1003003 taken", "200 Nickname is taken or is not accepted" }, errors);
            Assert.False(succeeded);
        }

        [Fact]
        public void ARefusedClaimsCallbackDoesNotRunWithTheNextClaim()
        {
            StartServerClient();
            Models.Set(Read<GamerGifts>("{_id:7,gifts:{}}"));
            var claims = new[]
            {
                (Action<Action, Action>)((done, refused) => GiftService.instance.ClaimGift(12, r => done(), (code, message) => refused())),
                (Action<Action, Action>)((done, refused) => MissionService.instance.ClaimMission(61, r => done(), (code, message) => refused())),
            };
            foreach (var claim in claims)
            {
                // ran counts the second claim's successes; refusedRan counts any late run of the
                // refused claim's success callback and must stay 0.
                int refusedRan = 0, ran = 0;
                bool refused = false;
                _server.Status = 400;
                _server.Answer = hit => Json("{errorCode:1003003,name:'NotComplete',message:'no'}");
                // The first claim is refused; its done callback would raise refusedRan if it ran
                // when the next claim succeeds.
                claim(() => refusedRan++, () => refused = true);
                Wait(() => refused);
                _server.Status = 200;
                _server.Answer = hit => Json("{success:true,result:{giftClaimedResult:[]}}");
                // The second claim passes null for refused, so its success path must not depend on
                // an error callback.
                claim(() => ran++, null);
                Wait(() => ran == 1);
                Assert.Equal(0, refusedRan);
            }
        }

        [Fact]
        public void EnergyRechargesOverTimeWithinTheVipLevelsCaps()
        {
            Models.Set(Fixture());
            // The sync caps campaign energy at 10, with 300 seconds a point from the fixture.
            Models.Set(Read<GamerSync>("{maxEnergy:10}"));
            int now = (int)ServerTime.CurrentServerUnixTime;
            var stats = new GamerStats { CampaignEnergy = 4, LastCampaignEnergyRecoverTime = now - 700 };
            // 700 seconds at 300 a point gives 2 whole points, so 4 + 2 = 6; the leftover 100
            // seconds count toward the next point.
            Assert.Equal(6, stats.CalculatedCampaignEnergy);
            // Full needs 10 - 4 = 6 points at 300 seconds each, counted from the last recover
            // time: now - 700 + 1800.
            Assert.Equal(now - 700 + 6 * 300, stats.MaxCampaignEnergyAt);
            stats.LastCampaignEnergyRecoverTime = now - 100000;
            // A long idle time still stops at maxEnergy 10.
            Assert.Equal(10, stats.CalculatedCampaignEnergy);
            stats.CampaignEnergy = 12;
            // Energy above the cap, 12, is kept as it is rather than cut to 10.
            Assert.Equal(12, stats.CalculatedCampaignEnergy);
            stats.CampaignEnergy = 4;
            stats.LastCampaignEnergyRecoverTime = now + 60;
            // A recover time in the future adds no points and subtracts none.
            Assert.Equal(4, stats.CalculatedCampaignEnergy);

            var gamer = new Gamer { VipPoints = 99, Stats = new GamerStats() };
            // 99 points stay at level 0, since level 1 needs 100: patterns 4 and 5 cap at level
            // 0's MaxEnergyPurchase of 2, cash purchases at 1, skill points at 20 and pattern 1 at
            // 0.
            Assert.Equal(new[] { 0, 2, 2, 1, 20, 0 }, new[] { gamer.CurrentVipLevel, gamer.GetMaxCostCount(4), gamer.GetMaxCostCount(5), gamer.MaxCashPurchase, gamer.Stats.MaxSkillPoints, gamer.GetMaxCostCount(1) });
            gamer.VipPoints = 100;
            // 100 points reach level 1: the caps become 5, 5, 3 and 30, and pattern 6 caps at 30,
            // the same as level 1's MaxSkillPoints.
            Assert.Equal(new[] { 1, 5, 5, 3, 30, 30 }, new[] { gamer.CurrentVipLevel, gamer.GetMaxCostCount(4), gamer.GetMaxCostCount(5), gamer.MaxCashPurchase, gamer.Stats.MaxSkillPoints, gamer.GetMaxCostCount(6) });
        }

        [Fact]
        public void AffordabilityAndUpgradeChecksFollowTheGamersHoldings()
        {
            Models.Set(Fixture());
            // Holds 100 of the item with the price rows' currency id, 4 of module 500, three of
            // core module 7 and one of 9, and robot 1 in family 10.
            var gamer = Read<Gamer>("{_id:7,items:{'71201':{itemId:71201,quantity:100}},costCount:{},bodyparts:{'500':4},coremodules:{'7':3,'9':1},robots:{'10':{robotId:1}}}");
            Models.Set(gamer);
            // WalletBalance is read below for the credits check, so it is synced first.
            Singleton<LCDService>.instance.SyncWalletBalance();

            // The price of the next purchase rises with the purchases made, and stays at the last row.
            Assert.Equal(50, gamer.GetCurrentCostPattern(4).Cost);
            // One purchase made means the next is the second row, 100, which the 100 held can just
            // pay.
            gamer.costCount["4"] = new CostCount { Count = 1 };
            Assert.Equal(100, gamer.GetCurrentCostPattern(4).Cost);
            Assert.True(gamer.IsAffordable(gamer.GetCurrentCostPattern(4)));
            // Five purchases run past the three rows, so the price stays at the last row's 200,
            // more than the 100 held.
            gamer.costCount["4"].Count = 5;
            Assert.Equal(200, gamer.GetCurrentCostPattern(4).Cost);
            Assert.False(gamer.IsAffordable(gamer.GetCurrentCostPattern(4)));
            // Credits are the platform's wallet, not an item.
            var credits = new CostPattern { Payment = Const.PaymentType.HardCurrency, Cost = Singleton<LCDService>.instance.WalletBalance + 1 };
            Assert.False(gamer.IsAffordable(credits));

            // owned is family 10's robot 1, with 4 modules held against UpgradeModuleCount 5.
            var owned = gamer.GamerRobotForFamilyId(10);
            Assert.False(owned.CanUpgradeRobot);
            // An owned robot cannot be unlocked again; robot 2 in family 20 needs BuildModuleCount
            // 3 of module 500, and 4 are held.
            Assert.False(gamer.CanUnlockRobot(owned.Master));
            Assert.True(gamer.CanUnlockRobot(Fixture().Robot[2]));
            // Five modules now meet UpgradeModuleCount.
            gamer.RobotModules["500"] = 5;
            Assert.True(owned.CanUpgradeRobot);

            // Recipe 7, 7, 9 at 40 cash a craft.
            Assert.True(gamer.CanCraftCoreModule(30));
            // Two crafts would need four of module 7, two of 9 and 80; neither module count is
            // enough.
            Assert.False(gamer.CanCraftCoreModule(30, 2));
            gamer.Items["71201"].Quantity = 39;
            // 39 held is one short of the cost, with the modules still there.
            Assert.False(gamer.CanCraftCoreModule(30));
        }

        [Fact]
        public void ADeckIsUsableWhileOneOfItsRobotsCanFight()
        {
            Models.Set(Fixture());
            // Family 10 is down to 0 HP in today's survival and family 20 still has 35.
            Models.Set(Read<GamerProgressDaily>("{survival:{robotsStatus:{'10':{robotId:1,hp:0},'20':{robotId:2,hp:35}}}}"));
            // The survival deck holds families 10 and 20 in slots 0 and 1, and only slot 0 has a
            // pilot.
            var gamer = Read<Gamer>("{decks:{survival:{id:'survival',robots:[10,20,0,0,0],pilots:[3,0,0,0,0]}}}");
            var deck = gamer.GetDeck("survival");

            Assert.True(deck.HasUsableRobot);
            // Family 20's slot has pilot 0, so a robot is missing its pilot.
            Assert.True(deck.IsRobotMissingPilot);
            // RobotsStatus is keyed by family id; with both at 0 HP no robot in the survival deck
            // can fight.
            Models.Get<GamerProgressDaily>().Survival.RobotsStatus[20].HP = 0;
            Assert.False(deck.HasUsableRobot);
            // The day's survival damage counts in the survival deck only.
            var campaign = (Deck)deck.Clone();
            campaign.Id = "campaign";
            Assert.True(campaign.HasUsableRobot);
            // The gamer has no arena_offense deck, and the deck GetDeck returns for it has no
            // usable robot.
            Assert.False(gamer.GetDeck("arena_offense").HasUsableRobot);

            // A robot family stands in one slot: placing it again moves it.
            deck.SetDeckRobot(2, new GamerRobot { RobotBodyId = 2 });
            Assert.Equal(new[] { 10, 0, 20, 0, 0 }, deck.RobotFamilyIds);
            deck.SetDeckRobot(2, null);
            // With slot 2 emptied only family 10 remains, and it has pilot 3.
            Assert.False(deck.IsRobotMissingPilot);
        }
    }
}
