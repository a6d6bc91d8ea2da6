// The start: the scenes, in build-index order, as the engine stand-in's registry builds them. Each
// holds only the components, inspector values and event wirings that the game's own flow needs;
// serialized references left unassigned get blank placeholders from the registry.
using System;
using System.Linq;
using BridaFen.Chat.App;
using BridaFen.Chat.BasicChat.App;
using BridaFen.MVP;
using BridaFen.MVP.Popups;
using BridaFen.MVP.ResourceLoader.Scene;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.Battle.ATB;
using BridaFen.Robocon.App.Common.Audio;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.HomeScene;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        public static void Register()
        {
            // 0: the first scene. The splash makes the resource loader and the scene and popup
            // systems, waits for the platform sign-in and pushes LoginScene, then fades out.
            // SystemInitializer makes the same systems and, once they exist, has the loading popup
            // controller attached; the provider makes the input guard (Common/EventSystem); the
            // start-up controller makes the StartupService (again after a restart).
            Registry.AddScene("Splash", () =>
            {
                var splash = new GameObject("Splash");
                splash.AddComponent<SplashSceneController>().logo = Child(splash, "Logo").AddComponent<Image>();

                var startup = new GameObject("Startup");
                var initializer = startup.AddComponent<SystemInitializer>();
                var attacher = startup.AddComponent<LoadingPopupControllerAttacher>();
                // Once ready, it also hooks the notifications' destinations up: a reminder that the game
                // opens from takes the player to its screen.
                var ready = Event(attacher, "AttachController");
                Registry.Wire(ready, startup.AddComponent<GameDriverDestinationController>(), "AttachDestination");
                Registry.SetField(initializer, "_onReady", ready);
                startup.AddComponent<EventSystemProvider>();
                startup.AddComponent<StartupController>();
            });

            // The MVP containers, loaded additively by the scene and popup systems.
            Registry.AddScene("MVP_SceneContainerScene", () => Root("MVP_SceneContainerScene").AddComponent<SceneSystemContentView>());
            Registry.AddScene("MVP_PopupContainerScene", () =>
            {
                var view = Root("MVP_PopupContainerScene").AddComponent<BasePopupSystemView>();
                var blocker = Child(view.gameObject, "Blocker");
                blocker.SetActive(false);
                Registry.SetField(view, "_blocker", blocker);
            });

            // LoginScene: its start-up controller shows the server picker (sandbox builds) once the
            // platform sign-in is done and the login panel after pre-login when the user has no
            // gamer yet; once the game is ready it pushes HomeScene and clears the stack (also
            // when start-up pushes LoginScene again after reloading the asset bundles).
            Registry.AddScene("LoginScene", () =>
            {
                var login = SceneWith<LoginSceneController>("LoginScene");
                var root = login.gameObject;

                var loginStuff = Child(root, "LoginPanel");
                Registry.SetField(login, "loginStuff", loginStuff);
                Button(loginStuff, "SkipLoginButton", login, "OnSkipLoginButtonClick");
                // The server picker's panel (sandbox builds only), which the controller hides: its fields are in it.
                var servers = Child(root, "ServerSelectionPanel");
                Registry.SetField(login, "serverSelectionStuff", servers);
                foreach (var field in new[] { "debugToggle", "determinismToggle" })
                    Registry.SetField(login, field, Child(servers, field, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>());
                foreach (var field in new[] { "localInput", "seedInput" })
                    Registry.SetField(login, field, Child(servers, field, typeof(RectTransform), typeof(InputField)).GetComponent<InputField>());
                Registry.SetField(login, "envSelector", Child(servers, "envSelector", typeof(RectTransform), typeof(Dropdown)).GetComponent<Dropdown>());

                // The shared HUD and audio are made here, so that the audio manager has read the
                // saved mute settings before Home shows them.
                Registry.SetField(root.AddComponent<RoboconInitializer>(), "_initializeOnAwake", true);
                // The music starts here: the scene's own clip once, then the audio manager's front-end music.
                Registry.SetField(root.AddComponent<AudioPlayBGM>(), "_start", true);

                var pushHome = root.AddComponent<ScenePushController>();
                Registry.SetField(pushHome, "_sceneName", "HomeScene");
                Registry.SetField(pushHome, "_pushType", SceneRequestType.PushAndClearStack);

                var startup = root.AddComponent<StartupController>();
                Registry.SetField(startup, "_enableLCDEvent", true);
                Registry.SetField(startup, "_onLCD", Event(login, "OnLCD"));
                Registry.SetField(startup, "_enablePreloginEvent", true);
                Registry.SetField(startup, "_onPrelogin", Event(login, "OnPreLogin"));
                Registry.SetField(startup, "_enableGameReadyEvent", true);
                Registry.SetField(startup, "_onGameReady", Event(pushHome, "PushScene"));
            });

            // HomeScene: the menu panel plays its open and close animations; the daily bonus runs
            // when the scene starts and the announcements follow it.
            Registry.AddScene("HomeScene", () =>
            {
                var home = SceneWith<HomeSceneController>("HomeScene");
                var root = home.gameObject;
                var menu = Child(root, "MenuPanel", typeof(RectTransform), typeof(Animator));
                Registry.SetField(home, "menuPannel", menu);
                var menuButton = Button(root, "MenuButton", home, "OnMenuPressed").gameObject;
                // The menu panel's settings: music and sound toggles, the version, the
                // notifications popup and support.
                var settings = menu.AddComponent<HomeSettingsView>();
                var music = Toggle(menu, "MusicToggle", menu.AddComponent<AudioBGMController>(), "EnableBGM");
                Registry.SetField(music.gameObject.AddComponent<AudioBGMToggleButtonView>(), "_toggle", music);
                var sfx = Toggle(menu, "SfxToggle", menu.AddComponent<AudioSFXController>(), "EnableSFX");
                Registry.SetField(sfx.gameObject.AddComponent<AudioSFXToggleButtonView>(), "_toggle", sfx);
                Registry.SetField(settings, "musciToggle", music);
                Registry.SetField(settings, "sfxToggle", sfx);
                Registry.SetField(settings, "notificationToggle", null);
                Registry.SetField(settings, "versionText", Child(menu, "VersionText", typeof(Text)).GetComponent<Text>());
                Button(menu, "NotificationsButton", menu.AddComponent<NotificationPopupTrigger>(), "OpenPopup");
                // (support's badge: replies waiting, Helpshift's in-app notifications)
                Badge(Button(menu, "SupportButton", menu.AddComponent<HelpAndSupportController>(), "GoToHelpAndSupport").gameObject, "SettingsBadge", BadgeService.Badge.SETTINGS);
                // The legal pages, and the platform account: link this device, or load a linked game.
                Button(menu, "PrivacyPolicyButton", menu.AddComponent<PrivacyPolicyController>(), "GoToPrivacyPolicy");
                Button(menu, "TermsOfUseButton", menu.AddComponent<TermsOfUseController>(), "GoToTermsOfUse");
                var account = menu.AddComponent<LCDLinkDevice>();
                Button(menu, "LinkDeviceButton", account, "LinkDevice");
                Button(menu, "LoadGameButton", account, "LoadGame");
                root.AddComponent<NotificationCenterStarter>();
                // and asks it, as Home starts, for the reminder the game was opened from
                Registry.SetField(root.AddComponent<NotificationCenterCheck>(), "_checkOnStart", true);
                Registry.SetField(home, "pivotPoint", Child(root, "PivotPoint", typeof(RectTransform)));
                Registry.SetField(home, "canvas", Child(root, "Canvas", typeof(RectTransform)).AddComponent<Canvas>());

                var bonus = root.AddComponent<DailyBonusController>();
                Registry.SetField(root.AddComponent<HomeAnnouncementView>(), "_bonusController", bonus);

                // The menu's badges: news and gifts follow the menu model (which also opens the
                // menu while one is lit); Home's own and the missions' (any unclaimed) follow the badge service.
                var menuView = menu.AddComponent<HomeSceneMenuView>();
                Registry.SetField(menuView, "_model", root.AddComponent<HomeSceneMenuModel>());
                Registry.SetField(menuView, "_controller", home);
                Registry.SetField(menuView, "_newsBadge", Prefabs.Label(menu, "NewsBadge", "!"));
                Registry.SetField(menuView, "_giftBadge", Prefabs.Label(menu, "GiftBadge", "!"));
                Badge(menuButton, "HomeBadge", BadgeService.Badge.HOME);
                Badge(menu, "AchievementsBadge", BadgeService.Badge.ACHIEVEMENTS);

                // The menu's lists: gifts (claim one, claim all), the daily missions and beside them the
                // others (claim, go), and the news (read one); each row is the prefab that its list loads.
                var gifts = Child(menu, "Gifts");
                var giftList = gifts.AddComponent<HomeGiftsView>();
                Registry.SetField(giftList, "_loader", Prefabs.Rows(gifts, "Home/GiftItem"));
                Registry.SetField(giftList, "_claimAllButton", Button(gifts, "ClaimAllButton", home, "OnClaimAllGifts"));
                Badge(gifts, "GiftsBadge", BadgeService.Badge.GIFTS);
                foreach (var daily in new[] { true, false })
                {
                    var missions = Child(menu, daily ? "Missions" : "LifetimeMissions");
                    var missionList = missions.AddComponent<HomeMissionsView>();
                    Registry.SetField(missionList, "_loader", Prefabs.Rows(missions, "Home/MissionItem"));
                    Registry.SetField(missionList, "_daily", daily);
                    Badge(missions, missions.name + "Badge", daily ? BadgeService.Badge.DAILYMISSION : BadgeService.Badge.LIFETIMEMISSION);
                    var unclaimed = On<GamerUnclaimedMissionView>(missions.AddComponent<GamerModel>());
                    Registry.SetField(unclaimed, "_objects", new[] { Child(missions, "Unclaimed") });
                    Registry.SetField(unclaimed, "_lifeTime", !daily);
                }
                var news = Child(menu, "News");
                Registry.SetField(news.AddComponent<HomeNewsView>(), "_loader", Prefabs.Rows(news, "Home/NewsItem"));

                // The chat panel, prepared as Home opens: the chat button slides it in and out, its
                // list shows each message that arrives, and Send hands the field's text on.
                root.AddComponent<ChatInitializer>();
                Button(root, "ChatButton", home, "OnChatButton");
                var chat = Child(root, "ChatPanel", typeof(RectTransform));
                var chatList = chat.AddComponent<BasicChatMessageListController>();
                var chatRows = Prefabs.Rows(chat, "Chat/ChatMessage");
                Registry.SetField(chatRows, "_loadOnAwake", true);
                Registry.SetField(chatList, "_loader", chatRows);
                var field = Child(chat, "ChatInput", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
                Button(chat, "SendButton", chat.AddComponent<ChatSubmitComponent>(), "SubmitMessage", field);

                // The showcase: the squads' robots (up to five, shuffled), one shown at a time by its next and
                // previous buttons.
                var showcase = On<GamerRobotShowcase>(Child(root, "Showcase", typeof(RectTransform)).AddComponent<GamerModel>());
                var shown = showcase.gameObject.AddComponent<GamerRobotModel>();
                Registry.SetField(showcase, "_targetModel", shown);
                // the robot shown (its model and its panel, while one is shown)
                var model = Child(showcase.gameObject, "ShowcaseRobot");
                Registry.SetField(On<GamerRobotGameObjectView>(shown), "_gameObjects", new[] { model });
                var panel = Child(showcase.gameObject, "ShowcasePanel", typeof(RectTransform), typeof(CanvasGroup));
                Registry.SetField(On<GamerRobotComponentsView>(shown), "panels", new[] { panel });
                TextView<GamerRobotNameView>(panel, "ShowcaseName", shown);
                Button(showcase.gameObject, "ShowcaseNextButton", showcase, "ShowNextRobot");
                Button(showcase.gameObject, "ShowcasePreviousButton", showcase, "ShowPreviousRobot");
            });

            // The other scenes the game pushes by name: a root with its tag and its controller,
            // and what the controller itself reads (the play modes' in Scenes.PlayModes.cs); a
            // pushed scene whose controller has no back of its own has a back button.
            SceneWith<StoryModeSceneController>("StoryModeScene", StoryMode);
            RegisterBattle();
            SceneWith<CollectionSceneController>("CollectionScene", Collection);
            SceneWith<GachaSceneController>("GachaScene", GachaScene);
            SceneWith<CutInGachaSceneController>("CutInGachaScene", CutInGachaScene);
            SceneWith<GachaResultSceneController>("GachaResultScene", GachaResultScene);
            SceneWith<StoreDetailSceneController>("StoreScene", store => { StoreScene(store); BackButton(store); });
            SceneWith<StoreSceneController>("MarketScene", MarketScene);
            SceneWith<GuildSceneController>("GuildScene", null);
            SceneWith<PlayModeSceneController>("PlayModeScene", PlayMode);
            SceneWith<ArenaModeSceneController>("ArenaModeScene", Arena);
            SceneWith<SurvivalSceneController>("SurvivalModeScene", Survival);
            SceneWith<EditDeckSceneController>("EditDeckScene", editDeck => { EditDeck(editDeck); BackButton(editDeck); });
            SceneWith<RobotDetailSceneController>("RobotDetailScene", RobotDetail);
            SceneWith<PilotDetailSceneController>("PilotDetailScene", PilotDetail);
            SceneWith<LeaderboardSceneController>("LeaderboardScene", leaderboard => { Leaderboard(leaderboard); BackButton(leaderboard); });
            SceneWith<BattleHistorySceneController>("BattleHistoryScene", BattleHistory);

            // Loaded with SceneManager.LoadScene by name (Single): the battle first empties the
            // world, then finds its light probes by tag.
            Registry.AddScene("Empty", () => { });
            Registry.AddScene("Lights", () => new GameObject("Lights") { tag = "LightProbes" });
        }

        /// <summary>A scene root tagged with the scene's name.</summary>
        static GameObject Root(string sceneName)
        {
            var root = new GameObject(sceneName);
            Registry.SetField(root.AddComponent<SceneRootTag>(), "_sceneName", sceneName);
            return root;
        }

        /// <summary>A scene root holding its scene controller, whose tag is the root's.</summary>
        static T SceneWith<T>(string sceneName) where T : BaseSceneController
        {
            var root = Root(sceneName);
            var controller = root.AddComponent<T>();
            Registry.SetField(controller, "_tag", root.GetComponent<SceneRootTag>());
            return controller;
        }

        static void SceneWith<T>(string sceneName, Action<T> more) where T : BaseSceneController
        {
            Registry.AddScene(sceneName, () =>
            {
                var controller = SceneWith<T>(sceneName);
                if (more != null) more(controller);
            });
        }

        internal static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>A tappable button under the parent, its click wired to the target's method (with the inspector's argument, an int or an object, if any).</summary>
        internal static Button Button(GameObject parent, string name, UnityEngine.Object target, string method, object argument = null)
        {
            var button = Child(parent, name, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
            if (argument != null) Registry.Wire(button.onClick, target, method, argument);
            else Registry.Wire(button.onClick, target, method);
            return button;
        }

        /// <summary>The back button of a scene whose controller has none: it pops the scene, with a tap's sound.</summary>
        static void BackButton(BaseSceneController scene)
        {
            var back = Button(scene.gameObject, "BackButton", scene.gameObject.AddComponent<ScenePopController>(), "PopScene");
            Registry.Wire(back.onClick, back.gameObject.AddComponent<AudioPlaySFX>(), "PlaySFX");
        }

        /// <summary>A tappable toggle under the parent, its change wired to the target's method (with the new value).</summary>
        internal static Toggle Toggle(GameObject parent, string name, UnityEngine.Object target, string method)
        {
            var toggle = Child(parent, name, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>();
            Registry.Wire(toggle.onValueChanged, target, method);
            return toggle;
        }

        /// <summary>A badge "!" under the parent, lit while the badge service says so for its kind.</summary>
        internal static void Badge(GameObject parent, string name, BadgeService.Badge kind)
        {
            Badge<BadgeController>(parent, name, kind);
        }

        /// <summary>The same through the controller T, which asks for the kind with the model given (the one its answer reads).</summary>
        internal static void Badge<T>(GameObject parent, string name, BadgeService.Badge kind, params Component[] model) where T : Component
        {
            var badge = parent.AddComponent<BadgeModel>();
            Registry.SetField(badge, "_badge", kind);
            Registry.SetField(On<T>(badge, model), "_enableOnTrue", new[] { Prefabs.Label(parent, name, "!") });
        }

        /// <summary>A UnityEvent with one persistent listener, as the inspector wires it.</summary>
        internal static UnityEvent Event(UnityEngine.Object target, string method)
        {
            var unityEvent = new UnityEvent();
            Registry.Wire(unityEvent, target, method);
            return unityEvent;
        }
    }
}
