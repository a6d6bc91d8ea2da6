// The start: does Unity's part and runs the game on the engine stand-in. It registers the scenes and
// Resources prefabs, points the game at the server, loads scene 0 and runs frames in real time,
// printing the log (Debug writes to the console) and each scene and popup change. Between frames it
// carries out the player's commands from standard input (TouchScreen).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Host [server URL] [frames] [scene]
    ///   server URL  the game server stand-in, http://127.0.0.1:8090/ by default: the URL config is
    ///               its url-config.json, the asset bundles are under its AssetBundles/, the
    ///               platform's wallet and billing under its platform/
    ///   frames      how many frames to run, 3000 by default (30 a second, so 100 s); the run also
    ///               ends when the game quits
    ///   scene       the scene to load in place of scene 0: DebugBattle runs the debug battle
    /// Standard input: the player's commands, one a line (TouchScreen), from the first screen that waits for the player.
    /// Exits with 0 once the game has reached HomeScene (or the debug battle has ended), else 1.
    /// </summary>
    public static class Program
    {
        const double FrameSeconds = 1.0 / 30.0;

        static string s_Scene = "";
        static string s_Scenes = "";
        static readonly Dictionary<int, string> s_EngineScenes = new Dictionary<int, string>();
        static string s_Popups = "";
        static readonly HashSet<object> s_ShownPopups = new HashSet<object>();
        static bool s_ReachedHome;
        static bool s_RanDebugBattle;
        static readonly TouchScreen s_Screen = new TouchScreen(Print);

        public static int Main(string[] args)
        {
            string server = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            int frames;
            if (args.Length < 2 || !int.TryParse(args[1], out frames) || frames <= 0) frames = 3000;

            // The game's settings: the URL config (which points the game server at the server
            // stand-in too) and the asset bundles' base URL.
            AppConfig.urlConfigUrl = server.TrimEnd('/') + "/url-config.json";
            AppConfig.assetBundleBaseUrl = server.TrimEnd('/') + "/AssetBundles";
            // The platform's wallet and billing are kept by the server stand-in too.
            LCD.LCDSDK.PlatformUrl = server;
            Print("URL config " + AppConfig.urlConfigUrl + ", asset bundles " + AppConfig.assetBundleBaseUrl + ", up to " + frames + " frames");

            Scenes.Register();
            Prefabs.Register();

            SceneManager.sceneLoaded += (scene, mode) =>
            {
                s_EngineScenes[scene.handle] = scene.name;
                Print("engine loaded scene " + scene.buildIndex + " \"" + scene.name + "\" (" + mode + ")");
            };
            // The stand-in has already dropped an unloaded scene's name: the host keeps it.
            SceneManager.sceneUnloaded += scene =>
            {
                string name;
                s_EngineScenes.TryGetValue(scene.handle, out name);
                Print("engine unloaded scene \"" + name + "\"");
            };
            Engine.FrameEnded += AfterFrame;
            Engine.FrameEnded += s_Screen.AfterFrame;
            // The commands arrive on a thread of their own; the frames take them in between.
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) s_Screen.Enqueue(line);
            }) { IsBackground = true }.Start();

            if (args.Length > 2) SceneManager.LoadScene(args[2]);
            else SceneManager.LoadScene(0);

            var clock = Stopwatch.StartNew();
            int frame = 0;
            for (; frame < frames && !Engine.QuitRequested; frame++)
            {
                try
                {
                    Engine.RunFrame();
                }
                catch (Exception e)
                {
                    Print("the frame threw " + e);
                }
                // HTTP requests complete on worker threads: the frames keep to real time.
                double wait = (frame + 1) * FrameSeconds - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }

            Print(string.Format("stopped after {0} frames ({1:0.0} s){2}: scene \"{3}\", popups [{4}]",
                frame, clock.Elapsed.TotalSeconds, Engine.QuitRequested ? ", the game quit" : "", s_Scene, s_Popups));
            if (args.Length > 2)
            {
                bool ended = s_RanDebugBattle && BattleService.instance.CurrentState == BattleState.Finished && s_Scenes == "";
                Print(ended ? "the debug battle ended" : "the debug battle did not end");
                return ended ? 0 : 1;
            }
            Print(s_ReachedHome ? "start-up reached HomeScene" : "start-up did not reach HomeScene");
            return s_ReachedHome ? 0 : 1;
        }

        /// <summary>After each frame: scene and popup changes, and the player's part where the game waits for one.</summary>
        static void AfterFrame()
        {
            if (SceneSystemController.IsInstantiated())
            {
                var scenes = SceneSystemController.instance;
                var stack = scenes.Model == null ? "" : string.Join(", ", scenes.Model.GetAsList().Select(p => p.Request.SceneName));
                if (stack != s_Scenes)
                {
                    Print("scenes [" + s_Scenes + "] -> [" + stack + "], current \"" + scenes.CurrentScene + "\"");
                    s_Scenes = stack;
                    s_Scene = scenes.CurrentScene ?? "";
                    if (s_Scene == "HomeScene") s_ReachedHome = true;
                }
            }

            if (PopupSystemController.IsInstantiated() && PopupSystemController.instance.Model != null)
            {
                var pairs = PopupSystemController.instance.Model.GetAsList();
                var popups = string.Join(", ", pairs.Select(p => p.Request.PopupName));
                if (popups != s_Popups)
                {
                    Print("popups [" + s_Popups + "] -> [" + popups + "]");
                    s_Popups = popups;
                }
                foreach (var pair in pairs.Where(p => s_ShownPopups.Add(p)))
                {
                    var message = pair.Request.Data as MessagePopupRequestData;
                    if (message != null)
                        Print(string.Format("  {0}: {1} \"{2}\" \"{3}\" buttons [{4}]", pair.Request.PopupName, message.Type,
                            message.Title, message.Message, string.Join(", ", message.Buttons.Keys)));
                }
            }

            // The debug battle's runner: the host presses its Run once it has filled its robots.
            if (!s_RanDebugBattle && Scenes.PressRun())
            {
                s_RanDebugBattle = true;
                Print("the debug battle's runner has filled its robots: the developer presses Run");
            }

        }

        static void Print(string text)
        {
            Console.WriteLine("[host] frame " + Time.frameCount + ": " + text);
        }
    }
}
