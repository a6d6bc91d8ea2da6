// Stand-in for the game server: the HTTP side (files and the JSON API) over HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    /// <summary>How an API answer is shaped.</summary>
    public enum Shape
    {
        /// <summary>{"success":true,"result":R} where R is a SyncResponse: R carries the model patches and GamerSync.</summary>
        Sync,
        /// <summary>As Sync, but R is no SyncResponse: the patches go in it (less the model R itself holds), GamerSync doesn't.</summary>
        Patches,
        /// <summary>{"success":true,"result":R} with R as the handler made it.</summary>
        Plain,
        /// <summary>R itself, flat.</summary>
        Flat,
    }

    /// <summary>One API request: its path (no leading slash), method, query, body and headers.</summary>
    public class Request
    {
        public string Method;
        public string Path;
        public JObject Body;
        public NameValueLookup Query;
        public NameValueLookup Headers;

        public int Int(string key)
        {
            var token = Body == null ? null : Body[key];
            if (token == null || token.Type == JTokenType.Null)
                throw ApiException.BadRequest("Missing " + key);
            int value;
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return token.Value<int>();
            if (token.Type == JTokenType.String && int.TryParse((string)token, out value))
                return value;
            throw ApiException.BadRequest("Not a number: " + key);
        }

        public int IntOr(string key, int defaultValue)
        {
            var token = Body == null ? null : Body[key];
            return token == null || token.Type == JTokenType.Null ? defaultValue : Int(key);
        }

        public string Str(string key)
        {
            var token = Body == null ? null : Body[key];
            return token == null || token.Type == JTokenType.Null ? null : token.ToString();
        }

        public T Obj<T>(string key)
        {
            var token = Body == null ? null : Body[key];
            return Wire.FromJson<T>(token);
        }
    }

    public class NameValueLookup
    {
        readonly Func<string, string> _get;
        public NameValueLookup(Func<string, string> get) { _get = get; }
        public string this[string key] { get { return _get(key); } }
    }

    /// <summary>
    /// Serves, on http://127.0.0.1:{port}/:
    ///   GET url-config.json                      the URL config (game server and asset bundles at this server)
    ///   GET masterdata/{version}/client_master.bin  the master data, Thrift compact, not obfuscated
    ///   GET AssetBundles/{assetVersion}/AssetBundle.index, .../Android/Manifest.bytes, .../Android/{bundle}
    ///   GET platform/wallet, POST platform/purchase  the platform's wallet and paid bank purchases (LCD stand-in)
    ///   and the game's API paths (Api.cs), JSON in and out, for the one player.
    /// Requests are handled one at a time. A game request with an X-MasterData-Version other than
    /// the served one gets 409 with the version and URL to load; an X-Binary-Version below the
    /// lowest supported gets 412; a request before login gets 401; in maintenance every game
    /// request gets 503.
    /// </summary>
    public class Server
    {
        readonly object _lock = new object();
        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, KeyValuePair<Shape, Func<Request, JToken>>> _routes =
            new Dictionary<string, KeyValuePair<Shape, Func<Request, JToken>>>(StringComparer.OrdinalIgnoreCase);

        /// <param name="dayStartHour">The hour of UTC at which the game's day starts (master data's utc_day_start).</param>
        public Server(int port, int seed, bool newPlayer, bool maintenance, bool veteran = false, int dayStartHour = 0)
        {
            Port = port;
            BaseUrl = string.Format("http://127.0.0.1:{0}", port);
            MasterData = MasterDataFactory.Build();
            MasterData.KeyValue["utc_day_start"].Value = dayStartHour.ToString();
            MasterDataBytes = MasterDataFactory.Serialize(MasterData);
            Bundles = new AssetBundleFactory(MasterData);
            Player = new Player(MasterData, seed, !newPlayer, veteran);
            Maintenance = maintenance;
            new Api(this).Register();
        }

        public int Port { get; private set; }
        public string BaseUrl { get; private set; }
        public MasterData MasterData { get; private set; }
        public byte[] MasterDataBytes { get; private set; }
        public AssetBundleFactory Bundles { get; private set; }
        public Player Player { get; private set; }
        public bool Maintenance { get; set; }

        /// <summary>The lowest binary version served; an older one gets 412 with the master data's store page.</summary>
        public Version MinimumBinaryVersion { get; set; } = new Version(1, 0, 0);

        /// <summary>Whether a login has happened since the server started.</summary>
        public bool LoggedIn { get; set; }

        public string MasterDataUrl
        {
            get { return string.Format("{0}/masterdata/{1}/client_master.bin", BaseUrl, MasterDataFactory.Version); }
        }

        public string AssetBundleBaseUrl
        {
            get { return BaseUrl + "/AssetBundles"; }
        }

        public void Route(string path, Shape shape, Func<Request, JToken> handler)
        {
            _routes[path.Trim('/')] = new KeyValuePair<Shape, Func<Request, JToken>>(shape, handler);
        }

        public IEnumerable<string> Paths { get { return _routes.Keys.OrderBy(k => k); } }

        public JObject UrlConfig()
        {
            return new JObject
            {
                { "urlConfig", new JArray
                    {
                        new JObject
                        {
                            { "version", "1.0.0" },
                            { "urls", new JArray
                                {
                                    new JObject { { "env", "Production" }, { "url", BaseUrl + "/" } },
                                    // The debug battle's runner picks this one.
                                    new JObject { { "env", "Development" }, { "url", BaseUrl + "/" } },
                                    new JObject { { "env", "AssetBundles" }, { "url", AssetBundleBaseUrl } },
                                }
                            },
                        }
                    }
                },
            };
        }

        public void Start()
        {
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            var thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            int status;
            byte[] body;
            string contentType;
            try
            {
                lock (_lock)
                {
                    Dispatch(context.Request, out status, out body, out contentType);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                status = 500;
                body = Encoding.UTF8.GetBytes(Wire.Error(ErrorCodes.ServerError, "ServerError", e.Message).ToString(Formatting.None));
                contentType = "application/json";
            }
            Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, status);
            try
            {
                var response = context.Response;
                response.StatusCode = status;
                response.ContentType = contentType;
                try { response.Headers[HttpResponseHeader.Date] = DateTime.UtcNow.ToString("r"); } catch (Exception) { }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }

        void Dispatch(HttpListenerRequest http, out int status, out byte[] body, out string contentType)
        {
            string path = Uri.UnescapeDataString(http.Url.AbsolutePath).Trim('/');
            status = 200;
            contentType = "application/octet-stream";

            // Files.
            if (http.HttpMethod == "GET" && string.Equals(path, "url-config.json", StringComparison.OrdinalIgnoreCase))
            {
                contentType = "application/json";
                body = Encoding.UTF8.GetBytes(UrlConfig().ToString(Formatting.None));
                return;
            }
            if (http.HttpMethod == "GET" && path.StartsWith("masterdata/", StringComparison.OrdinalIgnoreCase))
            {
                if (string.Equals(path, string.Format("masterdata/{0}/client_master.bin", MasterDataFactory.Version), StringComparison.OrdinalIgnoreCase))
                {
                    body = MasterDataBytes;
                    return;
                }
                NotFound(out status, out body, out contentType, path);
                return;
            }
            if (http.HttpMethod == "GET" && path.StartsWith("AssetBundles/", StringComparison.OrdinalIgnoreCase))
            {
                var rest = path.Substring("AssetBundles/".Length);
                int slash = rest.IndexOf('/');
                byte[] file;
                if (slash > 0 && rest.Substring(0, slash) == MasterDataFactory.AssetVersion.ToString() && Bundles.Files.TryGetValue(rest.Substring(slash + 1), out file))
                {
                    body = file;
                    return;
                }
                NotFound(out status, out body, out contentType, path);
                return;
            }

            // The platform's wallet and billing (the LCD stand-in's), which the server charges and fills.
            if (path.StartsWith("platform/", StringComparison.OrdinalIgnoreCase))
            {
                contentType = "application/json";
                JObject platform = null;
                if (http.HttpMethod == "POST" && path == "platform/purchase")
                {
                    using (var reader = new StreamReader(http.InputStream, Encoding.UTF8))
                        platform = JObject.Parse(reader.ReadToEnd());
                    Player.PaidBankPurchases.Add(new KeyValuePair<string, int>((string)platform["sku"], (int)platform["credits"]));
                }
                if (http.HttpMethod == "GET" && path == "platform/wallet")
                    platform = new JObject { { "balance", Player.Credits } };
                if (platform == null)
                {
                    NotFound(out status, out body, out contentType, path);
                    return;
                }
                body = Encoding.UTF8.GetBytes(platform.ToString(Formatting.None));
                return;
            }

            // The API.
            contentType = "application/json";
            KeyValuePair<Shape, Func<Request, JToken>> route;
            if (!_routes.TryGetValue(path, out route))
            {
                NotFound(out status, out body, out contentType, path);
                return;
            }
            string text;
            using (var reader = new StreamReader(http.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            var request = new Request
            {
                Method = http.HttpMethod,
                Path = path,
                Query = new NameValueLookup(k => http.QueryString[k]),
                Headers = new NameValueLookup(k => http.Headers[k]),
            };
            JToken answer;
            try
            {
                if (!string.IsNullOrWhiteSpace(text))
                {
                    JToken parsed;
                    try { parsed = JToken.Parse(text); }
                    catch (JsonException e) { throw ApiException.BadRequest("Body is no JSON: " + e.Message); }
                    request.Body = parsed as JObject;
                }
                answer = Call(request, route.Key, route.Value);
            }
            catch (ApiException e)
            {
                status = e.Status;
                var error = Wire.Error(e.ErrorCode, e.Name, e.Message);
                if (e.Status == 409)
                {
                    error["masterDataVersion"] = MasterDataFactory.Version;
                    error["masterDataUrl"] = MasterDataUrl;
                }
                if (e.Status == 412)
                    error["androidAppstoreUrl"] = MasterData.KeyValue["android_appstore_url"].Value;
                body = Encoding.UTF8.GetBytes(error.ToString(Formatting.None));
                return;
            }
            body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
        }

        static void NotFound(out int status, out byte[] body, out string contentType, string path)
        {
            status = 404;
            contentType = "application/json";
            body = Encoding.UTF8.GetBytes(Wire.Error(ErrorCodes.UnknownPath, "NotFound", "No such path: /" + path).ToString(Formatting.None));
        }

        /// <summary>
        /// Checks the headers and the session, runs the handler, and shapes its answer; a handler
        /// that fails leaves the player as it was.
        /// </summary>
        JToken Call(Request request, Shape shape, Func<Request, JToken> handler)
        {
            if (Maintenance)
                throw new ApiException(503, ErrorCodes.Maintenance, "Maintenance", "The server is under maintenance");
            Version binary;
            var binaryHeader = request.Headers["X-Binary-Version"];
            if (!string.IsNullOrEmpty(binaryHeader) && Version.TryParse(binaryHeader.Split('-')[0], out binary) && binary < MinimumBinaryVersion)
                throw new ApiException(412, ErrorCodes.BinaryUpdate, "BinaryUpdate", "A newer version of the game is required");
            int masterDataVersion;
            var masterDataHeader = request.Headers["X-MasterData-Version"];
            if (!string.IsNullOrEmpty(masterDataHeader) && int.TryParse(masterDataHeader, out masterDataVersion) && masterDataVersion != MasterDataFactory.Version)
                throw new ApiException(409, ErrorCodes.DataModelUpdate, "DataModelUpdate", "The master data has changed");
            bool open = request.Path.Equals("gamer/prelogin", StringComparison.OrdinalIgnoreCase) || request.Path.Equals("gamer/login", StringComparison.OrdinalIgnoreCase);
            if (!open && !LoggedIn)
                throw new ApiException(401, ErrorCodes.SessionExpired, "SessionExpired", "Not logged in");

            if (LoggedIn)
            {
                Player.StartDay();
                Player.ExpireGifts();
            }
            var before = Player.Snapshot();
            JToken result;
            try
            {
                result = handler(request);
            }
            catch (Exception)
            {
                Player.Restore(before);
                throw;
            }

            switch (shape)
            {
                case Shape.Flat:
                    return result;
                case Shape.Plain:
                    return result as JObject != null && ((JObject)result)["success"] != null ? result : Wire.Success(result);
                default:
                {
                    var envelope = result as JObject != null && ((JObject)result)["success"] != null ? (JObject)result : Wire.Success(result ?? new JObject());
                    var inner = envelope["result"] as JObject;
                    if (inner == null)
                    {
                        inner = new JObject();
                        envelope["result"] = inner;
                    }
                    string exclude = null;
                    if (shape == Shape.Patches)
                        exclude = (string)inner["__model"];
                    inner.Remove("__model");
                    var patches = Player.Patches(before, exclude);
                    if (patches.Count > 0)
                        inner["modelUpdatedPatch"] = patches;
                    if (shape == Shape.Sync)
                        inner["GamerSync"] = Wire.ToJson(Player.Sync());
                    return envelope;
                }
            }
        }
    }
}
