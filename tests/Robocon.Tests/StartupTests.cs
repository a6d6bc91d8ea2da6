using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Scenes;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// Start-up as the program runs it: the host's scenes and prefabs, scene 0 loaded, frames run
    /// in real time against the game-server stand-in on a free loopback port.
    /// </summary>
    public partial class StartupTests : IDisposable
    {
        // What start-up stores in the model manager, cleared between tests.
        static readonly Type[] Models =
        {
            typeof(GamerSync), typeof(Gamer), typeof(CampaignProgress), typeof(GamerProgressDaily), typeof(EventStatus),
            typeof(GamerGifts), typeof(ArenaRegistration), typeof(GamerEventProgress), typeof(ThriftMasterData.MasterData), typeof(AvailableGachas),
        };

        readonly string _data = Path.Combine(Path.GetTempPath(), "robocon-startup-" + Guid.NewGuid().ToString("N"));
        readonly string _savedData = Environment.GetEnvironmentVariable("ROBOCON_DATA");
        readonly string _savedUrlConfig = AppConfig.urlConfigUrl;
        readonly string _savedBundles = AppConfig.assetBundleBaseUrl;
        readonly string _savedServer = AppConfig.gameServer;
        readonly int _port = FreePort();
        readonly List<string> _scenes = new List<string>();
        readonly HashSet<string> _popups = new HashSet<string>();
        GameServer.Server _server;

        public StartupTests()
        {
            Environment.SetEnvironmentVariable("ROBOCON_DATA", _data);
            Reset();
            Host.Scenes.Register();
            Host.Prefabs.Register();
            AppConfig.urlConfigUrl = string.Format("http://127.0.0.1:{0}/url-config.json", _port);
            AppConfig.assetBundleBaseUrl = string.Format("http://127.0.0.1:{0}/AssetBundles", _port);
            LCD.LCDSDK.PlatformUrl = string.Format("http://127.0.0.1:{0}/", _port);
        }

        public void Dispose()
        {
            if (_server != null) _server.Stop();
            Reset();
            AppConfig.urlConfigUrl = _savedUrlConfig;
            AppConfig.assetBundleBaseUrl = _savedBundles;
            AppConfig.gameServer = _savedServer;
            LCD.LCDSDK.PlatformUrl = null;
            Environment.SetEnvironmentVariable("ROBOCON_DATA", _savedData);
            try { Directory.Delete(_data, true); } catch (IOException) { }
        }

        static void Reset()
        {
            Engine.Reset();
            Registry.Clear();
            UnityEngine.AssetBundle.UnloadAllAssetBundles(false);
            Caching.ClearCache();
            PlayerPrefs.DeleteAll();
            foreach (var type in Models) SuperNovaModelManager.Instance.Set(null, type);
            BridaFen.Robocon.App.Battle.DebugBattleRunner.ready = false;
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        void StartServer(bool newPlayer, bool maintenance = false, bool veteran = false)
        {
            // the game's day starts half a day from now, so that no test sees it turn
            _server = new GameServer.Server(_port, 1, newPlayer, maintenance, veteran, (DateTime.UtcNow.Hour + 12) % 24);
            _server.Start();
        }

        /// <summary>Runs frames, a few milliseconds apart for the HTTP workers, noting scene and popup changes, until the condition holds or the time is up.</summary>
        bool RunUntil(Func<bool> condition, double seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                Engine.RunFrame();
                if (SceneSystemController.IsInstantiated())
                {
                    var scene = SceneSystemController.instance.CurrentScene;
                    if (!string.IsNullOrEmpty(scene) && (_scenes.Count == 0 || _scenes.Last() != scene)) _scenes.Add(scene);
                }
                if (PopupSystemController.IsInstantiated() && PopupSystemController.instance.Model != null)
                    _popups.UnionWith(PopupSystemController.instance.Model.GetAsList().Select(p => p.Request.PopupName));
                Thread.Sleep(1);
            }
            return true;
        }

        void RunFor(double seconds)
        {
            RunUntil(() => false, seconds);
        }

        static bool AtHome()
        {
            return SceneSystemController.IsInstantiated() && SceneSystemController.instance.Model != null
                && SceneSystemController.instance.Model.GetAsList().Select(p => p.Request.SceneName).SequenceEqual(new[] { "HomeScene" })
                && GameObject.Find("LoginScene") == null;
        }

        /// <summary>The popup once its controller is there, else null.</summary>
        static RequestPair Shown(string popup)
        {
            if (!PopupSystemController.IsInstantiated() || PopupSystemController.instance.Model == null) return null;
            return PopupSystemController.instance.Model.GetAsList()
                .FirstOrDefault(p => p.Request.PopupName == popup && p.Controller != null);
        }

        static RequestPair ErrorPopup()
        {
            return Shown("Popups/MessagePopup");
        }

        void AssertReachedHomeLoggedIn()
        {
            Assert.Equal(new[] { "LoginScene", "HomeScene" }, _scenes);
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            Assert.NotNull(gamer);
            Assert.Equal(GameServer.Player.GamerId, gamer.Id);
            Assert.NotNull(SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>());
            Assert.True(_server.LoggedIn);
        }

        [Fact]
        public void StartUp_WithThePlayersGamer_GoesFromLoginSceneToHomeScene()
        {
            StartServer(false);
            SceneManager.LoadScene(0);

            Assert.True(RunUntil(AtHome, 20), "start-up did not reach HomeScene; scenes [" + string.Join(", ", _scenes) + "]");
            AssertReachedHomeLoggedIn();
            Assert.DoesNotContain("Popups/MessagePopup", _popups);
            // a server call shows the spinner until its answer
            Assert.True(RunUntil(() => Shown("Popups/NetworkSpinnerPopup") == null, 5), "the spinner stays");
            var pushed = new List<IPopupController>();
            PopupSystemController.instance.Events.SubscribeOnPush(pushed.Add);
            bool answered = false;
            GiftService.instance.GetGiftList(gifts => answered = true);
            // (a spinner of start-up's still loading is the one shown)
            Assert.True(RunUntil(() => answered && pushed.Any(c => c is NetworkSpinnerPopupController) && Shown("Popups/NetworkSpinnerPopup") == null, 5),
                "no spinner showed until the answer");
        }

        [Fact]
        public void StartUp_DuringMaintenance_ShowsTheMaintenancePopupAndStays()
        {
            StartServer(false, maintenance: true);
            SceneManager.LoadScene(0);

            Assert.True(RunUntil(() => Shown("Popups/MaintenancePopup") != null, 20), "no maintenance popup; popups [" + string.Join(", ", _popups) + "]");
            RunFor(1);
            Assert.False(AtHome());
            Assert.NotNull(Shown("Popups/MaintenancePopup"));
        }

        [Fact]
        public void StartUp_OfAnOlderBinaryThanTheServerTakes_ShowsTheForceUpdatePopup_WhoseUpdateOpensTheStorePage()
        {
            StartServer(false);
            _server.MinimumBinaryVersion = new Version(AppConfig.SimpleVersionCode + ".1");
            SceneManager.LoadScene(0);
            var opened = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("OpenURL ")) opened.Add(text); };
            Application.logMessageReceived += log;
            try
            {
                Assert.Contains("list: popup Popups/ForceUpdatePopup: UpdateButton", Play("list", "tap UpdateButton"));
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            Assert.Equal(new[] { "OpenURL " + _server.MasterData.KeyValue["android_appstore_url"].Value }, opened);
            Assert.False(AtHome());
            Assert.False(_server.LoggedIn);
        }

        [Fact]
        public void StartUp_ForANewUser_ShowsTheLoginPanel_AndSkipLoginMakesTheGamer()
        {
            StartServer(true);
            SceneManager.LoadScene(0);

            // the touch screen begins at the login panel, the first screen that waits for the player
            Assert.Contains("list: scene LoginScene: SkipLoginButton", Play("list"));
            Assert.Equal(new[] { "LoginScene" }, _scenes);
            Assert.Null(SuperNovaModelManager.Instance.Get<Gamer>());
            Assert.False(_server.LoggedIn);

            Play("tap SkipLoginButton");
            Assert.True(RunUntil(AtHome, 20), "start-up did not reach HomeScene; scenes [" + string.Join(", ", _scenes) + "]");
            AssertReachedHomeLoggedIn();
            Assert.Null(GameObject.Find("SkipLoginButton"));
        }

        [Fact]
        public void StartUp_WithNoServer_ShowsTheRestartPopup_WhoseRestartReachesHomeOnceTheServerRuns()
        {
            SceneManager.LoadScene(0);

            Assert.True(RunUntil(() => ErrorPopup() != null, 10), "no error popup");
            var popup = ErrorPopup();
            var message = (MessagePopupRequestData)popup.Request.Data;
            Assert.Equal(MessageType.Error, message.Type);
            Assert.Equal("Something has gone wrong.  Please restart.\n", message.Message);
            Assert.True(message.HideCloseButton);
            Assert.Equal(new[] { "Restart" }, message.Buttons.Keys);
            RunFor(1);
            Assert.False(AtHome());

            StartServer(false);
            _scenes.Clear();
            // a name with spaces is tapped whole; the error popup's Restart, once the server runs
            Assert.Contains("tap GO TO STORE: nothing of that name can be tapped now", Play("tap GO TO STORE", "tap Restart"));

            Assert.True(RunUntil(AtHome, 20), "the restart did not reach HomeScene; scenes [" + string.Join(", ", _scenes) + "]");
            AssertReachedHomeLoggedIn();
            Assert.Null(ErrorPopup());
        }

        /// <summary>Starts the server, with its player set up so first, and the game, and runs to Home; gives the gamer.</summary>
        Gamer StartAtHome(Action<GameServer.Player> setup = null, bool veteran = false)
        {
            StartServer(false, veteran: veteran);
            // a returning player, who has read the news (so no announcement shows at Home)
            _server.Player.Gamer.News = _server.MasterData.News.Keys.ToArray();
            if (setup != null) setup(_server.Player);
            SceneManager.LoadScene(0);
            Assert.True(RunUntil(AtHome, 20), "start-up did not reach HomeScene");
            // the day's first login: the bonus card comes with the server's answer
            Assert.True(RunUntil(() => TopPopup() == "Popups/BonusCardPopup", 10), "no daily bonus card");
            return SuperNovaModelManager.Instance.Get<Gamer>();
        }

        /// <summary>The game starts again to Home, against the same server, the player prefs kept.</summary>
        void StartAgain()
        {
            Engine.Reset();
            Registry.Clear();
            Host.Scenes.Register();
            Host.Prefabs.Register();
            foreach (var type in Models) SuperNovaModelManager.Instance.Set(null, type);
            SceneManager.LoadScene(0);
            Assert.True(RunUntil(AtHome, 20), "start-up did not reach HomeScene again");
        }

        /// <summary>The player's commands through the start's touch screen, from Home on; gives what it printed.</summary>
        List<string> Play(params string[] commands)
        {
            var printed = new List<string>();
            var screen = new Host.TouchScreen(printed.Add);
            Engine.FrameEnded += screen.AfterFrame;
            try
            {
                foreach (var line in commands) screen.Enqueue(line);
                // frames run near the start's pace (30 a second) while the commands wait on the screen, as a player's do
                Assert.True(RunUntil(() => screen.Idle || Paced(), 40), "the commands did not end: " + string.Join(" | ", printed));
            }
            finally
            {
                Engine.FrameEnded -= screen.AfterFrame;
            }
            return printed;
        }

        static bool Paced()
        {
            Thread.Sleep(15);
            return false;
        }

        static string TopPopup()
        {
            return PopupSystemController.instance.CurrentPopup;
        }

        [Fact]
        public void TouchScreen_FromHome_ListsTheButtons_TapsPlay_ShowsItsTexts_AndBackReturnsHome_WhoseShowcaseShowsTheSquadsRobots()
        {
            StartAtHome();
            // the first back closes the day's bonus card; Play is not tappable on its own scene
            var printed = Play("back", "list", "tap PlayButton", "show", "tap PlayButton", "back", "show",
                "tap ShowcaseNextButton", "show", "tap ShowcaseNextButton", "show", "tap ShowcasePreviousButton", "show");

            Assert.Contains("list: footer: RobotsButton, GuildButton, StoreButton, PlayButton", printed);
            Assert.Equal(new[] { "LoginScene", "HomeScene", "PlayModeScene", "HomeScene" }, _scenes);
            int shown = printed.IndexOf("show: scene PlayModeScene");
            Assert.True(shown >= 0, string.Join(" | ", printed));
            Assert.Contains("show:   level \"1\"", printed.Skip(printed.IndexOf("show: header", shown)));
            Assert.Contains("tap PlayButton: nothing of that name can be tapped now", printed);
            Assert.Contains("show: scene HomeScene", printed.Skip(shown));
            Assert.Equal("HomeScene", SceneSystemController.instance.CurrentScene);
            // Home's showcase: the squad's robots (shuffled), the next one, then back to the first
            var showcase = printed.Where(line => line.StartsWith("show:   ShowcaseName")).Select(line => line.Split('"')[1]).ToArray();
            Assert.Equal(3, showcase.Length);
            Assert.Subset(new HashSet<string> { "STRIKER", "LONGSHOT", "BULWARK" }, new HashSet<string>(showcase));
            Assert.NotEqual(showcase[0], showcase[1]);
            Assert.Equal(showcase[0], showcase[2]);
        }

        [Fact]
        public void Header_ShowsTheWalletsCredits_AndItsButtonsOpenThePlayerInfoBanksAndEnergy()
        {
            StartAtHome(player => player.Credits = 40);
            var printed = Play("back", "show", "tap EnergyButton", "back", "tap ArenaEnergyButton", "back", "tap CashButton", "back",
                "tap PlayerInfoButton", "tap VipButton");

            Assert.Contains("show:   ASCValue \"40\"", printed);
            Assert.Contains("show:   goldValue \"5000\"", printed);
            foreach (var popup in new[] { "Popups/InsufficientEnergyPopup", "Popups/ArenaEnergyPopup", "Popups/CashBankPopup", "Popups/PlayerInfoPopup" })
                Assert.Contains(popup, _popups);
            // the player info's VIP button opens the credits bank over it
            Assert.Equal(new[] { "Popups/PlayerInfoPopup", "Popups/ASCBankPopup" }, PopupSystemController.instance.Model.GetAsList().Select(p => p.Request.PopupName));
        }

        [Fact]
        public void Banks_CashForCredits_TooFewCreditsOpensTheCreditsBank_WhoseBillingPaysOnlyWhenApproved_ThenTheVipCap()
        {
            StartAtHome(player => player.Credits = 15);
            // the first cash costs 10 credits; the next 20 is more than is left
            Play("back", "tap CashButton", "tap BuyButton");
            Assert.Equal("Popups/CashPurchaseCutIn", TopPopup());
            Assert.Equal(5, _server.Player.Credits);
            Assert.Equal(6000, _server.Player.ItemCount(GameServer.Ids.Cash));
            Play("back", "tap BuyButton");
            Assert.Equal("Popups/ASCBankPopup", TopPopup());

            // billing answers unpaid: nothing is granted
            Play("tap BuyButton");
            Assert.Equal("Popups/ASCBankPopup", TopPopup());
            Assert.Equal(5, _server.Player.Credits);
            LCD.Payment.LCDBilling.ApproveNextPurchase(100);
            var printed = Play("tap BuyButton", "show");
            Assert.Equal("Popups/CreditPurchaseCutIn", TopPopup());
            Assert.Equal(105, _server.Player.Credits);
            Assert.Contains("credits_100", _server.Player.Gamer.GamerASCPurchaseHistory.Keys);
            Assert.Contains("show:   ASCValue \"105\"", printed);

            // VIP 0 buys cash three times a day
            Play("back", "back", "tap BuyButton", "back", "tap BuyButton", "back", "tap BuyButton");
            Assert.Equal(55, _server.Player.Credits);
            var message = (MessagePopupRequestData)ErrorPopup().Request.Data;
            Assert.Equal("You need a higher VIP Level to unlock this feature.", message.Message);
        }

        [Fact]
        public void Settings_MutingMusicAndSound_SetsTheMixer_AndSurvivesARestart()
        {
            StartAtHome();
            var printed = Play("back", "tap MenuButton", "list", "tap MusicToggle", "tap SfxToggle");
            Assert.Contains(printed, line => line.StartsWith("list: scene HomeScene: MusicToggle (on), SfxToggle (on)"));
            var manager = UnityEngine.Object.FindObjectOfType<BridaFen.Robocon.App.Audio.AudioManager>();
            Assert.False(manager.IsMusicOn);
            Assert.False(manager.IsSFXOn);
            var mixer = (UnityEngine.Audio.AudioMixer)typeof(BridaFen.Robocon.App.Audio.AudioManager).GetField("_masterMixer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
            float volume;
            Assert.True(mixer.GetFloat("MusicVolume", out volume));
            Assert.Equal(-80f, volume);

            StartAgain();
            printed = Play("list");
            Assert.Contains(printed, line => line.StartsWith("list: scene HomeScene: MusicToggle (off), SfxToggle (off)"));
        }

        [Fact]
        public void Notifications_ListEachOne_AndTurningOneOffAndOnIsKept()
        {
            StartAtHome();
            var printed = Play("back", "tap NotificationsButton", "show", "tap NotificationToggle");
            Assert.Contains("show:   NotificationName \"ENERGY FULL\"", printed);
            Assert.Contains("show:   NotificationName \"FREE CAMPAIGN ENERGY\"", printed);
            Assert.Equal(0, PlayerPrefs.GetInt("NOTIFICATION_CENTER:energy_full"));
            printed = Play("back", "tap NotificationsButton", "list", "tap NotificationToggle");
            Assert.Contains(printed, line => line.StartsWith("list: popup Popups/NotificationsPopup: NotificationToggle (off), NotificationToggle (on)"));
            Assert.Equal(1, PlayerPrefs.GetInt("NOTIFICATION_CENTER:energy_full"));
        }

        [Fact]
        public void Support_OpensTheMasterDatasSupportPage()
        {
            StartAtHome();
            var opened = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("OpenURL ")) opened.Add(text); };
            Application.logMessageReceived += log;
            try
            {
                Play("back", "tap SupportButton");
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            Assert.Equal(new[] { "OpenURL " + _server.MasterData.KeyValue["support_URL"].Value }, opened);
        }

        /// <summary>
        /// Taps through to a battle, and plays it: on each of the player's turns the player taps the HUD's Confirm,
        /// which plays the action that the board suggests. Runs until a result popup whose name starts so, or an
        /// error popup, shows.
        /// </summary>
        BattleSceneController PlayBattle(string resultPopup, out int turns, out int confirmed, params string[] commands)
        {
            return PlayBattle(() => _popups.Any(p => p.StartsWith(resultPopup)), out turns, out confirmed, commands);
        }

        /// <summary>The same, run until the battle's end shows so.</summary>
        BattleSceneController PlayBattle(Func<bool> ended, out int turns, out int confirmed, params string[] commands)
        {
            Play(commands);
            BattleSceneController battle = null;
            int began = 0;
            Assert.True(RunConfirming(() =>
            {
                var scene = UnityEngine.Object.FindObjectOfType<BattleSceneController>();
                if (scene != null && battle == null && scene.Battle != null)
                {
                    battle = scene;
                    battle.Battle.TurnController.TurnActionExecutionBegan += (turn, action) => began++;
                }
                return ended() || ErrorPopup() != null;
            }, 180, out confirmed), "the battle did not end; scenes [" + string.Join(", ", _scenes) + "], popups [" + string.Join(", ", _popups) + "]");
            turns = began;
            Assert.Null(ErrorPopup());
            Assert.Equal("Battle", _scenes.Last());
            Assert.Contains("Popups/BattleLoadingPopup", _popups);
            Assert.Equal(BattleState.Finished, BattleService.instance.CurrentState);
            Assert.True(turns > confirmed);
            return battle;
        }

        /// <summary>Runs frames until the condition holds, the player tapping the battle HUD's Confirm through the touch screen whenever it can be tapped; gives the taps.</summary>
        bool RunConfirming(Func<bool> condition, double seconds, out int taps)
        {
            var screen = new Host.TouchScreen(line => { });
            int tapped = 0;
            UnityEngine.UI.Button confirm = null;
            Engine.FrameEnded += screen.AfterFrame;
            try
            {
                return RunUntil(() =>
                {
                    if (confirm == null) confirm = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().FirstOrDefault(b => b.name == "ConfirmButton");
                    if (screen.Idle && confirm != null && confirm.isActiveAndEnabled && confirm.IsInteractable())
                    {
                        screen.Enqueue("tap ConfirmButton");
                        tapped++;
                    }
                    // while the player's turn waits for the touch screen to settle (in real time), the battle runs near the start's pace
                    return condition() || !screen.Idle && confirm != null && confirm.IsInteractable() && Paced();
                }, seconds);
            }
            finally
            {
                Engine.FrameEnded -= screen.AfterFrame;
                taps = tapped;
            }
        }

        [Fact]
        public void CampaignBattle_OfStage1ByTheHudsTaps_AndStage3sTwoWavesByAuto_ShowTheResultsStarsAndXp_AndOpenTheRaid_AndTheStageClearMissionIsClaimedAtHome()
        {
            // stage 2 cleared before, so that stage 3 opens with stage 1, and robots an XP short of level 12 (the top for a player of level 1)
            StartAtHome(player =>
            {
                player.Campaign.Stages["2"] = new CampaignProgress.GamerStage { StageId = 2, Status = CampaignProgress.StatusType.Cleared, Stars = 3 };
                foreach (var robot in player.Gamer.RobotBodys.Values) robot.Xp = _server.MasterData.RobotLevel.Single(l => l.Level == 12).Xp - 1;
            });
            int energy = _server.Player.CampaignEnergy, turns, confirmed;
            var xp = _server.Player.Gamer.RobotBodys.ToDictionary(robot => robot.Key, robot => robot.Value.Xp);

            // (the day's gifts claimed first, so that only a mission can light Home's badge); a squad with no robot gets
            // the game's warning; the auto deck fills it
            Play("back", "tap ClaimAllButton", "tap NextButton", "tap NextButton");
            Assert.False(Lit("MenuPanel/LifetimeMissions/LifetimeMissionsBadge"));
            Play("tap PlayButton", "tap StoryButton", "tap Stage1Button", "tap SquadButton", "tap BattleButton");
            Assert.Equal("At least 1 (one) Robot must be assigned to your deck.", ((MessagePopupRequestData)ErrorPopup().Request.Data).Message);
            Play("back", "tap AutoButton", "tap BattleButton");

            // the player's first turn: the HUD names the acting robot; a skill the turn doesn't offer can't be tapped; a tap on
            // a cell that the robot can reach picks that move, and Confirm makes it
            // (the pilots' Battle Focus raises each robot's attack as the battle begins: its text flies over each)
            BoardModel board = null;
            Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<BridaFen.Robocon.Presentation.Battle.BuffTextVFX>()
                .Count(text => text._description.text == "ATK" && text.text == (0.2f).ToString("P0")) == 3, 30), "no Battle Focus text over each robot");
            Assert.True(RunUntil(() => (board = BoardOf(UnityEngine.Object.FindObjectOfType<BattleSceneController>())) != null && !board.IsEmpty && board.IsCurrentTurnInteractable, 30));
            var turn = board.CurrentTurn;
            var moveTo = turn.actions[TurnActionType.Wait].Select(a => a.GetActionCell()).First(cell => !cell.Equals(turn.currentAction.GetActionCell()));
            var printed = Play("show", "tap SuperSkillButton", "cell " + moveTo.Column + " " + moveTo.Row, "tap ConfirmButton");
            Assert.Contains("show:   ActingName \"" + turn.currentParticipant.Stats.Name.ToUpper() + "\"", printed);
            Assert.Contains("tap SuperSkillButton: nothing of that name can be tapped now", printed);
            Assert.True(RunUntil(() => board.Grid.GetCell(turn.currentParticipant.GetRef()).Equals(moveTo), 10), "the robot did not move to the tapped cell");

            // the robots wait (WaitButton) until one's gauge reaches its skill's cost; its NormalSkillButton picks the skill,
            // whose hit takes the skill's damage from the target and spends the gauge; the enemies' AI uses theirs
            int enemySkills = 0;
            UnityEngine.Object.FindObjectOfType<BattleSceneController>().Battle.TurnController.TurnActionExecutionBegan +=
                (t, action) => { if (action != null && action.Type == TurnActionType.NormalSkill && t.Participant.TeamID != 0) enemySkills++; };
            while (true)
            {
                Assert.True(RunUntil(() => !board.IsEmpty && board.CurrentTurn != turn && board.IsCurrentTurnInteractable, 30), "no next turn of the player's");
                if (board.CurrentTurn.actions.ContainsKey(TurnActionType.NormalSkill)) break;
                turn = board.CurrentTurn;
                // (WaitButton can't be tapped where waiting is already the turn's action)
                if (turn.currentAction?.Type != TurnActionType.Wait) Play("tap WaitButton");
                Play("tap ConfirmButton");
            }
            var acting = board.CurrentTurn.currentParticipant;
            printed = Play("tap NormalSkillButton", "show");
            var target = board.CurrentTurn.currentTarget;
            int health = target.RemainingHealth;
            IDamageInfo hit = null;
            target.DamageReceived += info => hit = info;
            Play("tap ConfirmButton");
            Assert.True(RunUntil(() => hit != null, 10), "the skill did not hit");
            Assert.Contains("show:   ActingSkillGauge \"4\"", printed);
            Assert.IsType<BridaFen.Robocon.Domain.Battle.Skills.DamageSkillEffect>(hit.SkillEffect);
            // (the skill's own attack, its atk 100 boosted by Battle Focus, less the target's defense)
            Assert.Equal(100 * acting.Stats.AttackStat.Multiplier - target.Stats.DefenseStat.Value, hit.BaseDamage, 1);
            Assert.Equal(health - hit.GetTotalDamage(), target.RemainingHealth);
            Assert.Contains(printed, line => line.StartsWith("show:   TargetHP \"" + health + " > "));
            Assert.Equal(0, acting.SkillGauge);

            var battle = PlayBattle("Popups/StageResult", out turns, out confirmed);
            Assert.True(enemySkills > 0, "no enemy used its skill");
            Assert.Contains("Popups/StageResultVictoryPopup", _popups);
            // every enemy of the server's stage fell, in turns of both teams
            var enemies = battle.Battle.Waves.SelectMany(w => w.teams[1].Participants).ToArray();
            Assert.Equal(_server.MasterData.Stage[1].Waves.Sum(w => w.Enemies.Length), enemies.Length);
            Assert.All(enemies, enemy => Assert.True(enemy.IsDead));
            // the server took the energy and cleared the stage
            Assert.Equal(energy - _server.MasterData.Stage[1].EnergyCost, _server.Player.CampaignEnergy);
            Assert.Equal(CampaignProgress.StatusType.Cleared, _server.Player.Campaign.Stages["1"].Status);
            // stage 1 is one that master data asks a rating after, once
            Assert.True(RunUntil(() => TopPopup() == "Popups/RatingPromptPopup", 5));
            Assert.Contains("show:   Title \"Enjoying Robocon?\"", Play("show", "tap NeverButton"));
            Assert.Equal(1, PlayerPrefs.GetInt("RATING_PROMPT:1"));
            Assert.Equal(1, PlayerPrefs.GetInt("RATING_PROMPT_MASTER_KEY"));

            // the result: a star each one earned, and each robot of the squad with the XP the server gave it (a level up)
            printed = Play("show");
            Assert.Equal(_server.Player.Campaign.Stages["1"].Stars, printed.Count(line => line == "show:   Star \"*\""));
            var squad = battle.Battle.PlayerTeam.Participants.Select(robot => ((RobotParticipant)robot).Summary.ID).ToArray();
            foreach (var family in squad)
                Assert.Contains("show:   RobotXP \"+" + (_server.Player.Gamer.RobotBodys[family].Xp - xp[family]) + " XP\"", printed);
            Assert.Equal(squad.Length, printed.Count(line => line == "show:   LevelUp \"LEVEL UP!\""));

            // Next goes back to the map, where the three stars open stage 1's raid, and stage 3 is open: Auto plays it,
            // each wave won leading to the next
            printed = Play("tap NextButton", "tap Stage1Button", "list", "tap BackButton");
            Assert.Equal(3, _server.Player.Campaign.Stages["1"].Stars);
            Assert.Contains(printed, line => line.StartsWith("list: scene StoryModeScene: ") && line.Contains("Raid1Button"));
            // (once wave 2 runs, a robot HUD's FocusButton a robot of it: wave 1's went with their wave)
            _popups.Clear();
            int focusButtons = -1, robots = -1;
            battle = PlayBattle(() =>
            {
                var scene = UnityEngine.Object.FindObjectOfType<BattleSceneController>();
                if (focusButtons < 0 && scene != null && scene.Battle != null && scene.Battle.Waves.Count() == 2 && scene.Battle.CurrentWave.TimeElapsed > 0)
                {
                    focusButtons = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Count(b => b.name == "FocusButton");
                    robots = scene.Battle.CurrentWave.teams.Sum(team => team.Participants.Count());
                }
                return _popups.Any(p => p.StartsWith("Popups/StageResult"));
            }, out turns, out confirmed, "tap Stage3Button", "tap SquadButton", "tap BattleButton", "tap AutoButton");
            Assert.Contains("Popups/StageResultVictoryPopup", _popups);
            Assert.Equal(0, confirmed);
            Assert.Equal(new[] { WaveResultType.Win, WaveResultType.Win }, battle.Battle.Waves.Select(w => w.Result));
            Assert.Equal(robots, focusButtons);
            Assert.Equal(CampaignProgress.StatusType.Cleared, _server.Player.Campaign.Stages["3"].Status);

            // (the world's clear and the player's level-up closed) at Home, the stage clear's mission (not a daily one) waits in
            // the list beside the daily ones (their three rows first): its claim shows its reward, which both sides hold, and
            // the badges go out
            long cash = _server.Player.ItemCount(GameServer.Ids.Cash);
            Play("tap NextButton", "tap CloseButton", "tap OkButton", "tap BackButton");
            Assert.True(RunUntil(() => SceneSystemController.instance.CurrentScene == "HomeScene" && Lit("MenuPanel/LifetimeMissions/LifetimeMissionsBadge"), 5),
                "no lifetime mission's badge at Home");
            Assert.True(Lit("MenuPanel/LifetimeMissions/Unclaimed") && Lit("MenuPanel/AchievementsBadge") && Lit("MenuButton/HomeBadge"));
            printed = Play("tap ClaimMissionButton 4", "show", "tap NextButton", "tap NextButton");
            Assert.Contains("show: popup Popups/MissionRewardCutIn", printed);
            Assert.Contains("show:   Quantity \"500\"", printed);
            Assert.Contains("show:   goldValue \"" + (cash + 500) + "\"", printed);
            Assert.Equal(new[] { 1 }, _server.Player.Gamer.LifetimeClaimedMissions);
            Assert.Equal(cash + 500, _server.Player.ItemCount(GameServer.Ids.Cash));
            Assert.Equal(new[] { 1 }, SuperNovaModelManager.Instance.Get<Gamer>().LifetimeClaimedMissions);
            Assert.True(RunUntil(() => !Lit("MenuPanel/LifetimeMissions/LifetimeMissionsBadge") && !Lit("MenuPanel/AchievementsBadge") && !Lit("MenuButton/HomeBadge"), 5),
                "a badge stays lit");
        }

        static BoardModel BoardOf(BattleSceneController battle)
        {
            return battle == null ? null : battle.GetComponentInChildren<BoardLoader>().BoardModel;
        }

        [Fact]
        public void ArenaBattle_JoinedFromLeagueSelect_AgainstAMatchedOpponent_FromItsSquad_RunsInTheBattleScene_ToThePvpResultPopup()
        {
            // a veteran: of the arena's level, with robots of level 10, not registered yet
            StartAtHome(veteran: true);
            int energy = _server.Player.ArenaEnergy, turns, confirmed;

            // league select's YES registers; the server's answer carries the registration, so the main panel shows
            var printed = Play("back", "tap PlayButton", "tap ArenaButton", "tap EnterButton", "show", "tap YES", "show", "tap OpponentsButton", "list");
            Assert.Contains("show:   Message \"SELECT BRONZE LEAGUE?\\nNOTE: LEAGUE WILL BE LOCKED IN FOR THE EVENT.\"", printed);
            Assert.Equal(1, _server.Player.Arena.Events["1"].LeagueId);
            Assert.Contains("show:   WinStreak \"WIN STREAK 0\"", printed);
            Assert.Contains(printed, line => line.StartsWith("list: scene ArenaModeScene: AttackButton, DetailsButton, AttackButton"));

            // the first opponent, from the squad (the auto deck) to the battle
            var opponent = _server.Player.EventProgress.Events["1"].NextOpponents.Opponents[0];
            var battle = PlayBattle("Popups/PVPResult", out turns, out confirmed, "tap AttackButton", "tap AutoButton", "tap ArenaBattleButton");

            Assert.Contains("Popups/PVPResultVictoryPopup", _popups);
            // the opponent's deck was the enemy team, and the server played the battle against that opponent
            Assert.Equal(opponent.DefDeck.RobotFamilyIds.Count(id => id != 0), battle.Battle.CurrentWave.teams[1].Participants.Count());
            Assert.Equal(energy - 1, _server.Player.ArenaEnergy);
            var history = _server.Player.EventProgress.Events["1"].BattleHistory;
            Assert.Single(history);
            Assert.Equal(opponent.Id, history[0].Opponent.Id);

            // a win: the streak's, the points' and the first point reward's cut-ins over the result; Next goes back to the opponents
            Assert.True(history[0].Win);
            Assert.True(RunUntil(() => TopPopup() == "Popups/EpRewardCutIn", 5));
            Assert.Contains("Popups/ArenaResultCutIn", _popups);
            Assert.Contains("Popups/EventPointGetCutIn", _popups);
            printed = Play("show", "tap CloseButton", "tap CloseButton", "tap CloseButton", "tap NextButton", "list");
            Assert.Contains("show:   RewardQuantity \"300\"", printed);
            Assert.Equal(_server.MasterData.EpRewards.Keys.Take(1), _server.Player.EventProgress.Events["1"].EpRewards);
            Assert.Equal("ArenaModeScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains(printed, line => line.StartsWith("list: scene ArenaModeScene: AttackButton"));

            // the server moved the streak and the points; the leaderboard's Me shows the player's row, the history the battle won
            var progress = _server.Player.EventProgress.Events["1"];
            Assert.Equal(1, progress.WinStreak);
            Assert.Equal(10, progress.EventPoints);
            printed = Play("tap OpponentsBackButton", "tap LeaderboardButton", "tap MeButton", "show", "tap BackButton", "tap OpponentsBackButton", "tap HistoryButton", "show");
            Assert.Contains("show:   Entry \"" + progress.CurrentRank + ". Pilot 10 EP\"", printed);
            Assert.Contains("show:   Battle \"VS " + opponent.Nickname + ": WIN\"", printed);
        }

        [Fact]
        public void SurvivalBattle_OfTheChosenZone_StartedFromItsSquad_IsWonByTaps_AndTheNextStagesSquadShowsTheHealthKept()
        {
            // a veteran: of survival's level, with robots of level 10
            StartAtHome(veteran: true);
            int turns, confirmed;

            var battle = PlayBattle("Popups/StageResult", out turns, out confirmed, "back", "tap PlayButton", "tap SurvivalButton", "tap Zone1Button",
                "tap SurvivalButton", "tap Stage1Button", "tap SquadButton", "tap AutoButton", "tap BattleButton");
            Assert.Contains("Popups/StageResultVictoryPopup", _popups);

            // the server keeps the health each robot of the deck ended with
            var survival = _server.Player.Daily.Survival;
            foreach (var robot in battle.Battle.PlayerTeam.Participants)
                Assert.Equal(robot.RemainingHealth, survival.RobotsStatus[((RobotParticipant)robot).Summary.ID].HP);
            // and the next stage's squad shows each robot with that health (its bar), under the stage's limit, which they all fit: no warning
            var printed = Play("tap NextButton", "tap Stage2Button", "tap SquadButton", "tap Slot1Button", "show");
            Assert.Contains("show:   DeckLimit \"Any robot\"", printed);
            Assert.DoesNotContain(printed, line => line.StartsWith("show:   NoEligibleRobots"));
            var bars = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>().Where(bar => bar.name == "HP" && bar.isActiveAndEnabled);
            Assert.Equal(survival.RobotsStatus.Values.Select(status => (float)status.HP).OrderBy(hp => hp), bars.Select(bar => bar.value).OrderBy(hp => hp));
        }
    }
}
