/*
 * Holds build-time constants and resolves the game server, chat settings, log level and bundle id
 * at runtime. PickServerConfig chooses a server entry from a downloaded URL config by client
 * version and environment. InitializeServerEnvironment or SetDefaultServer then writes the shared
 * static gameServer. Chat properties read master data keys chosen by IsProduction, and the version
 * properties derive from the clientVersion string.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.UnityTraceLogger;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.App.Services;
using System;


public class AppConfig
{
    #region build constants

    public static string urlConfigUrl = "https://files.gamecdn.example/files/bot/url-config/url-config.json";

    public const string chatPopupSceneName = "BasicChatPopup";

    public const string gameName = "Robocon";

    public const string adjustToken = "";

    public const string RemoveServerCertificate = "";

    public const int networkTimeout = 30000;

    public const int networkRetries = 3;

    /// <summary>
    /// The environment name that PickServerConfig and GetDefaultServer match server entries
    /// against.
    /// </summary>
    private const string env = "Production";


    public const string localServer = "http://localhost:8090";

    public const bool isSplitApk = false;

    public const string warehouseServer = "https://files.gamecdn.example/files/bot";

    public static string assetBundleBaseUrl = "https://files.gamecdn.example/files/bot/AssetBundles";

    public const string masterdataSalt = "bot";

    public const string masterdataName = "client_master.bin";

    public const bool useLocalMasterData = false;

    public static string clientVersion = "2.1.1-RC2";

    public static string buildVersion = "673";

    public static string buildHash = "cbd1826bc18fb64be40f13e0c33e66b8feb84a40";

    public static string buildDate = "Thu Sep  1 21:06:59 PDT 2016";

    private const LogLevelType productionLogLevel = LogLevelType.Error;

    private const LogLevelType defaultLogLevel = LogLevelType.All;

    /// <summary>
    /// Null until InitializeServerEnvironment or SetDefaultServer is called.
    /// </summary>
    public static string gameServer;

    public static string chatAppId {
        get {
            if (IsProduction) {
                return ThriftMasterData.KeyValue.GetValue("chat_production_app_id");
            } else {
                return ThriftMasterData.KeyValue.GetValue("chat_sandbox_app_id");
            }
        }
    }

    public static string chatUserName {
        get {
            // Falls back to "User" when no Gamer model is loaded yet.
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if(gamer != null) {
                return gamer.Nickname;
            }
            else {
                return "User";
            }
        }
    }
    public static string chatDefaultChannelUrl {
        get {
            if (IsProduction) {
                return ThriftMasterData.KeyValue.GetValue("chat_production_channel_id");
            } else {
                return ThriftMasterData.KeyValue.GetValue("chat_sandbox_channel_id");
            }
        }
    }

    public const bool SKIP_TUTORIAL = false;
    #endregion build constants


    /// <summary>
    /// Scans the entries in order and returns the first URL whose env matches, taken from the first
    /// entry whose minimum version is at or below clientVersion. For example, with entries "2.2.0"
    /// then "2.0.0" and client 2.1.1, the first entry is skipped and the second one is searched.
    /// Returns null when nothing matches.
    /// </summary>
    public static Url PickServerConfig(UrlConfigResponse urlConfig, Version clientVersion)
    {
        foreach (var urlConfigItem in urlConfig.urlConfig) {

            // A malformed version string makes the Version constructor throw.
            var minimumClientVersion = new Version(urlConfigItem.version);

            if (minimumClientVersion <= clientVersion) {

                foreach(var configurationForEnvironment in urlConfigItem.urls) {
                    if (configurationForEnvironment.env.Equals(env)) {
                        return configurationForEnvironment;
                    }
                }
            }
        }
        
        return null;
    }

    public static void InitializeServerEnvironment(string server)
    {
        gameServer = server;
    }

    static string GetDefaultServer()
    {
        string defaultServer = UrlConfigService.instance.ConfigForEnvironment(env).url;
        if (string.IsNullOrEmpty(defaultServer))
        {
            // Used only when the URL config gives no URL for this environment.
            defaultServer = "https://live.gameserver.example";
        }

        return defaultServer;
    }

    public static void SetDefaultServer()
    {
        gameServer = GetDefaultServer();
    }

    /// <summary>
    /// This is a constant true, so every IsProduction branch in this class takes the production
    /// path.
    /// </summary>
    public static bool IsProduction {
        get {
            return true;
        }
    }

    public static bool IsSandbox {
        get {
            return !IsProduction;
        }
    }


    static bool _isDebugStuffEnabled = true;

    public static bool IsDebugStuffEnabled
    {
        get {
            // Because IsSandbox is false while IsProduction is true, this returns false whatever
            // the setter stored.
            return IsSandbox && _isDebugStuffEnabled;
        }

        set {
            _isDebugStuffEnabled = value;
        }
    }

    public static string SimpleVersionCode
    {
        get
        {
            // For "2.1.1-RC2", this gives "2.1.1".
            return clientVersion.Split('-')[0];
        }
    }

    public static int BuildNumber
    {
        get
        {
            var versionParts = clientVersion.Split('-');
            var buildNumber = 0;

            if (versionParts.Length >= 2)
            {
                // If the suffix is not an integer, TryParse leaves 0. For "2.1.1-RC2", this
                // returns 0, and for "2.1.1-45" it returns 45.
                Int32.TryParse(versionParts[1], out buildNumber);
            }

            return buildNumber;
        }
    }

    public static bool DeterministicBattle{get; set;}
	public static int DeterministicSeed{get; set;}

    #region Trace log

    public static LogLevelType logLevel
    {
        get
        {
            // In production, only messages at Error level are logged.
            return IsProduction ? productionLogLevel : defaultLogLevel;
        }
    }
    #endregion Trace log
    public static string bundleId
    {
        get
        {
            return IsProduction ? "com.bridafen.west.bot" : "com.bridafen.west.bot.sandbox";        }
    }

}
