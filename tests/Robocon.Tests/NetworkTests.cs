/*
 * Exercises the game server client, JSON patch model updates, the download service and the asset
 * bundle manager against a real HTTP listener on loopback. TestServer records every request and
 * answers through a handler each test supplies. The tests drive the simulated engine with
 * RunUntil, which sleeps between frames because the HTTP work happens on other threads. Server
 * answers reach the test's callbacks only through SynchronizeThreads, so those loops call it on
 * every pass. The constructor and Dispose clear the engine, the registry, loaded bundles, the
 * download cache and the stored models, and restore the configured game server address, because
 * all of these are process-wide.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BridaFen.ABLib;
using BridaFen.ABLib.Internal;
using BridaFen.Common;
using BridaFen.DownloadModule;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Supernova.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using ABManifest = BridaFen.ABLib.AssetBundleManifest;
using DownloadService = BridaFen.DownloadModule.WWW.DownloadService;

namespace Robocon.Tests
{
    /// <summary>
    /// The game server client, JSON patches, downloads and asset bundles, each against a loopback
    /// HTTP server the test starts.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>A request the server got.</summary>
        public class Hit
        {
            /// <summary>
            /// Body is the request body read as text; Headers is the listener's own collection.
            /// </summary>
            public string Method, Path, Body;
            public NameValueCollection Headers;
        }

        /// <summary>Answers each request with the test's handler (null: never answers) and logs it.</summary>
        sealed class TestServer : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// Maps each request to a status and a body; a null result leaves the request parked
            /// until Dispose.
            /// </summary>
            readonly Func<Hit, KeyValuePair<int, byte[]>?> _answer;
            /// <summary>
            /// Dispose sets this to release handler threads that are waiting on requests given no
            /// answer.
            /// </summary>
            readonly ManualResetEventSlim _closed = new ManualResetEventSlim();
            /// <summary>
            /// A concurrent queue, because hits are added from thread-pool threads while the test
            /// reads them.
            /// </summary>
            public readonly ConcurrentQueue<Hit> Hits = new ConcurrentQueue<Hit>();
            public readonly string Url;

            public TestServer(Func<Hit, KeyValuePair<int, byte[]>?> answer)
            {
                // Binding to port 0 makes the system pick a free port, which is then released for
                // HttpListener to use.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                _answer = answer;
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // A background thread accepts requests and hands each one to the thread pool, so
                // an unanswered request does not hold up the next. GetContext throws once the
                // listener is closed, which ends the loop.
                new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext context;
                        try { context = _listener.GetContext(); }
                        catch { return; }
                        ThreadPool.QueueUserWorkItem(_ => Answer(context));
                    }
                }) { IsBackground = true }.Start();
            }

            public int Count(string path) { return Hits.Count(h => h.Path == path); }

            void Answer(HttpListenerContext context)
            {
                try
                {
                    // Records the hit before answering, so a test sees even a request that never
                    // gets a reply.
                    var hit = new Hit { Method = context.Request.HttpMethod, Path = context.Request.Url.AbsolutePath, Headers = context.Request.Headers };
                    using (var reader = new StreamReader(context.Request.InputStream)) hit.Body = reader.ReadToEnd();
                    Hits.Enqueue(hit);
                    var reply = _answer(hit);
                    if (reply == null)
                    {
                        // Holds this pool thread until Dispose, so the client receives no reply.
                        _closed.Wait();
                        return;
                    }
                    // The status is set before the body is written, because HttpListener sends the
                    // headers with the first write.
                    context.Response.StatusCode = reply.Value.Key;
                    context.Response.OutputStream.Write(reply.Value.Value, 0, reply.Value.Value.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                _closed.Set();
                _listener.Close();
            }
        }

        /// <summary>
        /// A nullable pair, so a handler can return either this or null for no reply.
        /// </summary>
        static KeyValuePair<int, byte[]>? Reply(int status, string json) { return new KeyValuePair<int, byte[]>(status, Encoding.UTF8.GetBytes(json)); }

        /// <summary>
        /// Serves a file by its exact URL path; any other path gets 404 with an empty body.
        /// </summary>
        static KeyValuePair<int, byte[]>? Serve(Dictionary<string, byte[]> files, Hit hit)
        {
            byte[] data;
            return files.TryGetValue(hit.Path, out data) ? new KeyValuePair<int, byte[]>(200, data) : Reply(404, "");
        }

        TestServer _server;
        /// <summary>
        /// Kept so Dispose can restore the configured game server after a test points it at the
        /// loopback server.
        /// </summary>
        readonly string _gameServer = AppConfig.gameServer;

        public NetworkTests()
        {
            Reset();
        }

        public void Dispose()
        {
            if (_server != null) _server.Dispose();
            Reset();
            AppConfig.gameServer = _gameServer;
            SuperNovaModelManager.Instance.Set<Gamer>(null);
            SuperNovaModelManager.Instance.Set<CampaignProgress>(null);
        }

        static void Reset()
        {
            Engine.Reset();
            Registry.Clear();
            // Loaded bundles and the download cache outlive Engine.Reset.
            UnityEngine.AssetBundle.UnloadAllAssetBundles(false);
            Caching.ClearCache();
        }

        /// <summary>Runs frames, sleeping a little between them, until done or ten seconds.</summary>
        static bool RunUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The condition is checked before each frame, so one that is already true returns
            // without running a frame.
            while (!done())
            {
                if (clock.ElapsedMilliseconds > 10000) return false;
                Engine.RunFrame();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>The client as RoboconSupernovaService.Initialize makes it, pointed at the test's server.</summary>
        SupernovaService GameServer(Func<Hit, KeyValuePair<int, byte[]>?> answer, int? masterDataVersion = 12)
        {
            // Kept in _server so Dispose closes it; the base URL passed to the client ends in
            // exactly one slash.
            _server = new TestServer(answer);
            AppConfig.gameServer = _server.Url;
            // masterDataVersion is what the client sends in its version header; the first test
            // finds the default 12 there.
            return new SupernovaService(AppConfig.gameServer.TrimEnd('/') + "/", AppConfig.SimpleVersionCode, masterDataVersion);
        }

        [Fact]
        public void Post_SendsTheRequestAsJson_AndTheTypedAnswerComesBackOnSynchronizeThreads()
        {
            var service = GameServer(hit => Reply(200, "{\"success\":true,\"result\":{\"activeUser\":true,\"masterDataVersion\":13,\"masterDataUrl\":\"http://cdn/md13\"}}"));
            var request = new PreLoginRequest { Token = "platform-token" };
            SupernovaResponseData<PreLoginResponse> answer = null;
            int answerThread = 0;

            // request.path supplies the route, which the server sees as /gamer/prelogin.
            service.SupernovaPostRequest<SupernovaResponseData<PreLoginResponse>>(request.path, request, r =>
            {
                answer = r;
                answerThread = Thread.CurrentThread.ManagedThreadId;
            });
            Assert.True(RunUntil(() => _server.Hits.Count == 1));
            Thread.Sleep(50);
            // The server has answered, yet after 50 ms the callback still has not run, since
            // answers wait for SynchronizeThreads.
            Assert.Null(answer);
            Assert.True(RunUntil(() => { service.SynchronizeThreads(); return answer != null; }));

            // The callback runs on the test thread, the one calling SynchronizeThreads.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, answerThread);
            Assert.True(answer.Success);
            Assert.True(answer.Result.ActiveUser);
            Assert.Equal(13, answer.Result.MasterDataVersion);
            Assert.Equal("http://cdn/md13", answer.Result.MasterDataUrl);
            var sent = _server.Hits.Single();
            Assert.Equal("POST", sent.Method);
            Assert.Equal("/gamer/prelogin", sent.Path);
            // The body is JSON with camel-case names, so Token is sent as token.
            Assert.Equal("platform-token", (string)JObject.Parse(sent.Body)["token"]);
            Assert.StartsWith("application/json", sent.Headers["Content-Type"]);
            // Every request carries the build version header and the master data version header.
            Assert.Equal(AppConfig.SimpleVersionCode, sent.Headers[SupernovaRestClient.BinaryVersionHeader]);
            Assert.Equal("12", sent.Headers[SupernovaRestClient.MasterDataVersionHeader]);
        }

        [Fact]
        public void FailingStatus_ReachesItsHook()
        {
            var service = GameServer(hit =>
            {
                // Each path names the status to return, and errorCode is that status with a 0
                // appended: /409 answers 409 with errorCode 4090. /slow gets no reply.
                if (hit.Path == "/slow") return null;
                var status = hit.Path.Substring(1);
                return Reply(int.Parse(status), "{\"errorCode\":" + status + "0,\"name\":\"E\",\"message\":\"m" + status + "\",\"masterDataVersion\":14,\"masterDataUrl\":\"http://cdn/md14\"}");
            });
            // A one-second timeout makes the unanswered /slow fail quickly; the timeout hook is
            // expected to see status 408.
            service.SupernovaClient.Timeout = 1000;
            var seen = new List<string>();
            // Each hook records what it was given, so the expected list shows which status reaches
            // which hook: 401 unauthorized, 409 master data update, 412 binary update, 503
            // maintenance and 500 unrecoverable.
            service.OnTimeout = (e, retry) => seen.Add("timeout " + (int)e.StatusCode);
            service.OnUnauthorized = (e, retry) => seen.Add("unauthorized " + e.Message);
            service.OnDataModelUpdated = (version, url, retry) => seen.Add("master data " + version + " " + url);
            service.OnBinaryUpdateAvailable = e => seen.Add("binary update " + e.ErrorCode);
            service.OnMaintenanceMode = e => seen.Add("maintenance " + e.ErrorCode);
            service.OnUnrecoverableError = e => seen.Add("unrecoverable " + (int)e.StatusCode + " " + e.ErrorCode);

            foreach (var path in new[] { "slow", "401", "409", "412", "503", "500" })
                service.SupernovaPostRequest<SupernovaResponse>(path, null, r => seen.Add("success"));
            // Only this request has its own error callback, and its 404 goes there with errorCode
            // and message instead of to a hook.
            service.SupernovaPostRequest<SupernovaResponse>("404", null, r => seen.Add("success"), (code, message) => seen.Add("onError " + code + " " + message));
            Assert.True(RunUntil(() => { service.SynchronizeThreads(); return seen.Count == 7; }));

            var expected = new[]
            {
                "timeout 408", "unauthorized m401", "master data 14 http://cdn/md14", "binary update 4120",
                "maintenance 5030", "unrecoverable 500 5000", "onError 4040 m404"
            };
            // Both sides are sorted because the answers come back in whatever order the server
            // threads finish.
            Assert.Equal(expected.OrderBy(s => s), seen.OrderBy(s => s));
        }

        [Fact]
        public void MasterDataUpdate_RetryGoesOutWithTheNewVersion()
        {
            // Answers 409 with version 14 until a request carries 14 in its header, then succeeds.
            var service = GameServer(hit => hit.Headers[SupernovaRestClient.MasterDataVersionHeader] == "14"
                ? Reply(200, "{\"success\":true,\"result\":{\"activeUser\":true}}")
                : Reply(409, "{\"errorCode\":1,\"masterDataVersion\":14,\"masterDataUrl\":\"http://cdn/md14\"}"));
            // The hook sets the client's version before calling retry, so the resent request
            // carries 14.
            service.OnDataModelUpdated = (version, url, retry) =>
            {
                service.MasterDataVersion = version;
                retry();
            };
            SupernovaResponseData<PreLoginResponse> answer = null;

            service.SupernovaPostRequest<SupernovaResponseData<PreLoginResponse>>("/gamer/prelogin", new PreLoginRequest { Token = "t" }, r => answer = r);
            Assert.True(RunUntil(() => { service.SynchronizeThreads(); return answer != null; }));

            Assert.True(answer.Result.ActiveUser);
            // Exactly two hits: the first with 12 and the retry with 14, with identical bodies.
            Assert.Equal(new[] { "12", "14" }, _server.Hits.Select(h => h.Headers[SupernovaRestClient.MasterDataVersionHeader]));
            Assert.Equal(_server.Hits.First().Body, _server.Hits.Last().Body);
        }

        [Fact]
        public void JsonPatchInAnAnswer_UpdatesTheStoredModel()
        {
            // The patch below addresses these fields as tutorial and bodyparts, so patch paths
            // follow the JSON names, not the C# property names.
            var gamer = new Gamer { Id = 7, Nickname = "Old", Xp = 100, TutorialStepsCompleted = new[] { 1, 2 }, RobotModules = new Dictionary<string, int> { { "11", 1 }, { "12", 2 } } };
            SuperNovaModelManager.Instance.Set(gamer);
            // The patch is keyed by model name and then by id; 7 matches the stored gamer.
            var service = GameServer(hit => Reply(200, @"{""success"":true,""result"":{""modelUpdatedPatch"":{""gamer"":{""7"":[
                {""op"":""replace"",""path"":""/nickname"",""value"":""Neo""},
                {""op"":""replace"",""path"":""/xp"",""value"":250},
                {""op"":""add"",""path"":""/tutorial/2"",""value"":3},
                {""op"":""remove"",""path"":""/bodyparts/11""},
                {""op"":""replace"",""path"":""/bodyparts/12"",""value"":5}]}}}}"));
            bool done = false;

            new GamerService(service).ChangeNicknameService("Neo", () => done = true);
            Assert.True(RunUntil(() => { service.SynchronizeThreads(); return done; }));

            Assert.Equal("/gamer/nickname", _server.Hits.Single().Path);
            // The patch changes the stored object in place rather than replacing it.
            Assert.Same(gamer, SuperNovaModelManager.Instance.Get<Gamer>());
            Assert.Equal("Neo", gamer.Nickname);
            Assert.Equal(250, gamer.Xp);
            // Adding at index 2 appends 3 to [1, 2]; removing key 11 and replacing 12 leaves only
            // {12: 5}.
            Assert.Equal(new[] { 1, 2, 3 }, gamer.TutorialStepsCompleted);
            Assert.Equal(new Dictionary<string, int> { { "12", 5 } }, gamer.RobotModules);
        }

        [Fact]
        public void JsonPatch_AppliesToTheMatchingIdOnly_AndAFailingModelSparesTheOthers()
        {
            var gamer = new Gamer { Id = 7, Xp = 100 };
            var progress = new CampaignProgress { Id = 7, LastClearedStageId = 3 };
            SuperNovaModelManager.Instance.Set(gamer);
            SuperNovaModelManager.Instance.Set(progress);
            // An unknown model name, a gamer patch that puts a string into the numeric xp, and two
            // campaign progress entries of which only id 7 is stored.
            var service = GameServer(hit => Reply(200, @"{""success"":true,""result"":{""modelUpdatedPatch"":{
                ""nosuchmodel"":{""7"":[{""op"":""replace"",""path"":""/xp"",""value"":1}]},
                ""gamer"":{""7"":[{""op"":""replace"",""path"":""/xp"",""value"":""lots""}]},
                ""campaignprogress"":{""8"":[{""op"":""replace"",""path"":""/lastClearedStageId"",""value"":99}],
                                      ""7"":[{""op"":""replace"",""path"":""/lastClearedStageId"",""value"":5}]}}}}"));
            SupernovaResponseData<SyncResponse> answer = null;

            // An anonymous object serves as the request body.
            service.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>("/stage/start", new { stageId = 5 }, r => answer = r);
            Assert.True(RunUntil(() => { service.SynchronizeThreads(); return answer != null; }));

            // The bad gamer patch leaves xp at 100, yet campaign progress still takes 5 from the
            // id 7 entry and ignores the 99 meant for id 8.
            Assert.Equal(100, gamer.Xp);
            Assert.Equal(5, progress.LastClearedStageId);
        }

        /// <summary>
        /// SharpZipLib's CRC-32, used for the download checksums and the bundle manifest entries.
        /// </summary>
        static uint Crc(byte[] data)
        {
            var crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            crc.Update(data);
            return (uint)crc.Value;
        }

        /// <summary>
        /// Raw-type downloads deliver an IRawPayload whose Raw holds the bytes.
        /// </summary>
        static byte[] Raw(IPayload payload) { return ((IRawPayload)payload).Raw; }

        [Fact]
        public void DownloadWithAChecksum_IsStored_AndTheNextRequestIsAnsweredFromTheCache()
        {
            var data = Encoding.UTF8.GetBytes("client master data, version 13");
            var files = new Dictionary<string, byte[]> { { "/files/client_master.bin", data } };
            _server = new TestServer(hit => Serve(files, hit));
            IDownloadService downloads = DownloadService.Factory.Create(new GameObject("Downloads"), 2);
            var url = _server.Url + "files/client_master.bin";
            var got = new List<byte[]>();

            var first = downloads.CreateRequest(url, Crc(data), 0, DownloadRequestType.Raw);
            first.Completed += (e, payload) => { Assert.Null(e); got.Add(Raw(payload)); };
            // A request with a checksum is not cached before its first download and is cached
            // after it, so the second is served from the cache.
            Assert.False(first.IsCached());
            downloads.StartRequest(first);
            Assert.True(RunUntil(() => first.IsCompleted));

            var second = downloads.CreateRequest(url, Crc(data), 0, DownloadRequestType.Raw);
            second.Completed += (e, payload) => { Assert.Null(e); got.Add(Raw(payload)); };
            Assert.True(second.IsCached());
            downloads.StartRequest(second);
            Assert.True(RunUntil(() => second.IsCompleted));

            Assert.Equal(new[] { data, data }, got);
            // The server saw the file only once.
            Assert.Equal(1, _server.Count("/files/client_master.bin"));
        }

        [Fact]
        public void DownloadQueue_StartsTheMostSalientReadyRequest_AndWaitsForDependencies()
        {
            // The paths /a, /b and /c each serve their own name as the body.
            var files = new[] { "a", "b", "c" }.ToDictionary(n => "/" + n, n => Encoding.UTF8.GetBytes(n));
            _server = new TestServer(hit => Serve(files, hit));
            IDownloadService downloads = DownloadService.Factory.Create(new GameObject("Downloads"), 1);
            var started = new List<string>();
            // default(Checksum) makes requests without a checksum; salience is the value the queue
            // ranks ready requests by.
            Func<string, uint, IDownloadRequest> request = (name, salience) =>
            {
                var r = downloads.CreateRequest(_server.Url + name, default(Checksum), salience);
                r.Started += () => started.Add(name);
                return r;
            };
            var a = request("a", 1);
            var b = request("b", 5);
            var c = request("c", 3);

            // All three are queued before any frame runs. b (salience 5) is not ready until a
            // completes, so c (3) starts before a (1), and b starts last.
            downloads.StartRequest(a);
            downloads.StartRequest(b, new[] { a });
            downloads.StartRequest(c);
            Assert.True(RunUntil(() => a.IsCompleted && b.IsCompleted && c.IsCompleted));

            Assert.Equal(new[] { "c", "a", "b" }, started);
            // b starts no earlier than a completes.
            Assert.True(b.StartedTime >= a.CompletedTime);
        }

        // ---- asset bundles, laid out as the game's build writes them ----

        const string BundleRoot = "/AssetBundles/5";

        /// <summary>
        /// leaveOpen keeps the memory stream usable once the writer and gzip stream are disposed,
        /// which flushes the gzip footer before ToArray.
        /// </summary>
        static byte[] Gzip(Action<BinaryWriter> write)
        {
            using (var memory = new MemoryStream())
            {
                using (var gzip = new GZipStream(memory, CompressionLevel.Fastest, true))
                using (var writer = new BinaryWriter(gzip))
                    write(writer);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Bundles robots/r01 (the prefab R01, needing shared/parts) and robots/r02 (the prefab R02),
        /// the gzip index of their assets and the gzip manifest with their CRCs and dependencies.
        /// </summary>
        static Dictionary<string, byte[]> BundleFiles(out uint indexCrc, out uint manifestCrc)
        {
            // shared/parts holds only a texture. r01 and r02 register prefab assets under the
            // resource names Prefabs/R01 and Prefabs/R02, which the two Registry entries below
            // provide.
            var parts = new AssetBundleFile("shared/parts");
            parts.AddTexture("Assets/Shared/Plating.png", 4, 4);
            var r01 = new AssetBundleFile("robots/r01");
            r01.AddRegistryAsset("Assets/Robots/R01.prefab", typeof(GameObject), "Prefabs/R01");
            var r02 = new AssetBundleFile("robots/r02");
            r02.AddRegistryAsset("Assets/Robots/R02.prefab", typeof(GameObject), "Prefabs/R02");
            Registry.AddResource("Prefabs/R01", () => new GameObject("R01"));
            Registry.AddResource("Prefabs/R02", () => new GameObject("R02"));

            var files = new Dictionary<string, byte[]>();
            var entries = new List<AssetBundleManifestEntry>();
            var index = new AssetEntryRepository();
            // Each bundle goes under the Android folder with a manifest entry of its CRC and byte
            // length, and only r01 lists shared/parts as a dependency. Every asset is indexed by
            // path, type and bundle name.
            foreach (var bundle in new[] { parts, r01, r02 })
            {
                var bytes = bundle.ToBytes();
                files[BundleRoot + "/Android/" + bundle.name] = bytes;
                entries.Add(new AssetBundleManifestEntry(bundle.name, Crc(bytes), (uint)bytes.Length, bundle == r01 ? new[] { "shared/parts" } : null));
                foreach (var asset in bundle.assets)
                    index.Add(new AssetEntry(asset.path, asset.type, bundle.name, null));
            }
            // The index and manifest are gzip-compressed, and their CRCs are taken over the
            // compressed bytes the server sends.
            var indexFile = Gzip(index.Serialize);
            var manifestFile = Gzip(new ABManifest(entries).Serialize);
            // The index sits at the bundle root, while the manifest sits in the Android folder
            // beside the bundles.
            files[BundleRoot + "/AssetBundle.index"] = indexFile;
            files[BundleRoot + "/Android/Manifest.bytes"] = manifestFile;
            indexCrc = Crc(indexFile);
            manifestCrc = Crc(manifestFile);
            return files;
        }

        /// <summary>Initializes AssetBundleManager as AssetBundlesInstaller does, on the test's server.</summary>
        AssetBundleManager Bundles(Dictionary<string, byte[]> files, uint indexCrc, uint manifestCrc, float expiration = 30f)
        {
            _server = new TestServer(hit => Serve(files, hit));
            Exception error = null;
            bool done = false;
            // The base URL loses its trailing slash before the bundle root is added; expiration is
            // the one argument a test changes.
            AssetBundleManager.instance.Initialize(_server.Url.TrimEnd('/') + BundleRoot, indexCrc, manifestCrc, 20, 0, expiration, 30, .5f, 20, 100, e =>
            {
                error = e;
                done = true;
            });
            // Initialization reports through the callback, and a non-null error fails the test
            // here.
            Assert.True(RunUntil(() => done));
            Assert.Null(error);
            return AssetBundleManager.instance;
        }

        static GameObject Instantiate(AssetBundleManager manager, string bundle, string asset, out Exception error)
        {
            GameObject made = null;
            Exception failed = null;
            bool done = false;
            // Asks for the asset by bundle and asset name at foreground priority; the callback
            // carries either an error or the made object.
            manager.InstantiateAsset<GameObject>(new AssetDescriptor(bundle, asset), true, AssetBundlePriorityType.Foreground, null, (e, o) =>
            {
                failed = e;
                made = o;
                done = true;
            });
            Assert.True(RunUntil(() => done));
            error = failed;
            return made;
        }

        /// <summary>
        /// Names of the bundles currently loaded, sorted so the comparisons do not depend on load
        /// order.
        /// </summary>
        static string[] LoadedBundles() { return UnityEngine.AssetBundle.GetAllLoadedAssetBundles().Select(b => b.name).OrderBy(n => n).ToArray(); }

        [Fact]
        public void AssetBundles_LoadIndexAndManifest_ThenABundleWithItsDependency_AndMakeItsAsset()
        {
            uint indexCrc, manifestCrc;
            var manager = Bundles(BundleFiles(out indexCrc, out manifestCrc), indexCrc, manifestCrc);
            Exception error;

            var robot = Instantiate(manager, "robots/r01", "R01", out error);

            Assert.Null(error);
            Assert.Equal("R01(Clone)", robot.name);
            // The result is a new instance, not the resource prefab itself.
            Assert.NotSame(Resources.Load<GameObject>("Prefabs/R01"), robot);
            Assert.Equal(new[] { "robots/r01", "shared/parts" }, LoadedBundles());
            var order = _server.Hits.Select(h => h.Path).ToList();
            // The dependency shared/parts is requested before r01 itself.
            Assert.True(order.IndexOf(BundleRoot + "/Android/shared/parts") < order.IndexOf(BundleRoot + "/Android/robots/r01"));
            Assert.Equal(2, manager.ActiveAssetBundleCount);
        }

        [Fact]
        public void AFailedDependency_FailsTheAssetAfterItsTries_AndIsFetchedAgainNextTime()
        {
            uint indexCrc, manifestCrc;
            var files = BundleFiles(out indexCrc, out manifestCrc);
            // Takes shared/parts off the server but keeps its bytes to serve again later.
            var parts = files[BundleRoot + "/Android/shared/parts"];
            files.Remove(BundleRoot + "/Android/shared/parts");
            var manager = Bundles(files, indexCrc, manifestCrc);
            Exception error;

            Assert.Null(Instantiate(manager, "robots/r01", "R01", out error));
            Assert.NotNull(error);
            // The missing dependency is requested five times before the asset fails, and no bundle
            // stays loaded afterwards, r01 included.
            Assert.Equal(5, _server.Count(BundleRoot + "/Android/shared/parts"));
            Assert.Empty(LoadedBundles());

            // With the file back, the next request fetches the dependency again, so the earlier
            // failure is not kept.
            files[BundleRoot + "/Android/shared/parts"] = parts;
            Assert.NotNull(Instantiate(manager, "robots/r01", "R01", out error));
            Assert.Null(error);
            Assert.Equal(new[] { "robots/r01", "shared/parts" }, LoadedBundles());
        }

        [Fact]
        public void BundleCache_LetsGoOfTheLeastRecentlyUsedBundleFirst()
        {
            uint indexCrc, manifestCrc;
            // An expiration of 1 makes unused bundles drop from the cache soon after their last
            // use.
            var manager = Bundles(BundleFiles(out indexCrc, out manifestCrc), indexCrc, manifestCrc, 1f);
            Exception error;

            // Paused while loading, so the cache's clock moves by the ten frames between the two uses only.
            manager.IsCachePaused = true;
            Instantiate(manager, "robots/r02", "R02", out error);
            manager.IsCachePaused = false;
            // Ten frames pass between using r02 and using r01, so r02 has the older last use.
            Engine.RunFrames(10);
            manager.IsCachePaused = true;
            Instantiate(manager, "robots/r01", "R01", out error);
            manager.IsCachePaused = false;
            Assert.Equal(new[] { "robots/r01", "robots/r02", "shared/parts" }, LoadedBundles());

            // r02 is unloaded first while r01 and shared/parts remain; then those go too, and the
            // active count reaches 0.
            Assert.True(RunUntil(() => !LoadedBundles().Contains("robots/r02")));
            Assert.Equal(new[] { "robots/r01", "shared/parts" }, LoadedBundles());
            Assert.Equal(2, manager.ActiveAssetBundleCount);
            Assert.True(RunUntil(() => LoadedBundles().Length == 0));
            Assert.Equal(0, manager.ActiveAssetBundleCount);
        }
    }
}
