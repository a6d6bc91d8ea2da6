/*
 * Plays Home-screen scenarios through the startup harness. Each test starts the game at Home
 * against the test game server and scripts taps, typing and screen dumps through Play. It then
 * compares the printed lines, the popup and scene on top, and the player records kept by the
 * server and by the game's SuperNovaModelManager. Three helpers read the scene directly: whether a
 * badge's own active flag is set, how far the main header is shifted, and which state the menu's
 * animator is in. Many values are checked on both sides to show the server and the game stay in
 * step.
 */
using System.Linq;
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>Home's own jobs, by taps through the start: the menu, the daily bonus, news, gifts, missions, badges and chat.</summary>
    public partial class StartupTests
    {
        /// <summary>
        /// Looks the badge up by path under the HomeScene root; activeSelf reads only the object's
        /// own flag, so a badge counts as lit even under a hidden parent. A path that is not found
        /// throws rather than returning false.
        /// </summary>
        static bool Lit(string badge)
        {
            return GameObject.Find("HomeScene").transform.Find(badge).gameObject.activeSelf;
        }

        /// <summary>
        /// The right-edge offset of the header's PivotPoint: the tests expect 500 while chat is
        /// open and 0 once it has closed.
        /// </summary>
        static float HeaderOffset()
        {
            return ((RectTransform)Object.FindObjectOfType<MainHeaderImpl>().transform.Find("PivotPoint")).offsetMax.x;
        }

        /// <summary>
        /// Only layer 0's current state is checked, so during a transition this still reports the
        /// state being left.
        /// </summary>
        static bool MenuPlays(string animation)
        {
            return GameObject.Find("MenuPanel").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(animation);
        }

        [Fact]
        public void Menu_OpensWhileSomethingWaits_ClosesAndOpensOnItsButton_AndTheChatButtonClosesIt()
        {
            StartAtHome();
            // the waiting gifts opened the menu
            Play("back");
            // After "back" the menu is playing its open animation.
            Assert.True(MenuPlays("MenuOpenAnimation"));
            // A tap on the menu button closes an open menu.
            Play("tap MenuButton");
            Assert.True(MenuPlays("MenuCloseAnimation"));
            // The first tap reopens the menu, then the chat button closes it and shifts the header
            // by 500.
            Play("tap MenuButton", "tap ChatButton");
            Assert.True(MenuPlays("MenuCloseAnimation"));
            Assert.Equal(500f, HeaderOffset());
        }

        [Fact]
        public void DailyBonus_TheDaysCardShowsAndItsCardClosesIt_AndASecondLoginThatDayGrantsNothing()
        {
            StartAtHome();
            // "show" prints the top popup's texts and "list" its buttons, so these lines describe
            // the bonus popup before its card is tapped.
            var printed = Play("show", "list", "tap BonusCardButton");
            Assert.Contains("show:   Title \"LOGIN BONUS\"", printed);
            // Seven BonusCardButton entries, joined by a comma and a space as the list line prints
            // them.
            Assert.Contains("list: popup Popups/BonusCardPopup: " + string.Join(", ", Enumerable.Repeat("BonusCardButton", 7)), printed);
            Assert.Null(TopPopup());
            // the day's gift waits in the gift box, on the server and in the game
            int gifts = _server.Player.Gifts.Gifts.Count;
            Assert.Contains(_server.Player.Gifts.Gifts.Values, g => g.Msg == "Login Bonus: day 1");
            Assert.Equal(gifts, SuperNovaModelManager.Instance.Get<GamerGifts>().Gifts.Count);

            // A second start on the same day queues no bonus popup and adds no gift on the server.
            StartAgain();
            RunFor(2);
            Assert.DoesNotContain("Popups/BonusCardPopup", PopupSystemController.instance.Model.GetAsList().Select(p => p.Request.PopupName));
            Assert.Equal(gifts, _server.Player.Gifts.Gifts.Count);
        }

        [Fact]
        public void News_TheAnnouncementShowsAtHome_TheListPutsUnreadFirst_AndReadingMarksItReadOnBoth()
        {
            // No article is read, so the announcement comes up at Home.
            StartAtHome(player => player.Gamer.News = new int[0]);
            Play("back");
            Assert.True(RunUntil(() => TopPopup() == "Popups/NewsArticlePopup", 5));
            Play("tap NextButton");
            Assert.Null(TopPopup());
            // Closing the announcement marks article 1 read on the server.
            Assert.Equal(new[] { 1 }, _server.Player.Gamer.News);

            // the unread article comes first, its ticker lit
            var rows = GameObject.Find("News").GetComponentsInChildren<NewsModel>();
            // Article 2, still unread, is listed before article 1.
            Assert.Equal(new[] { 2, 1 }, rows.Select(r => r.News.Id));
            Assert.Equal(new[] { true, false }, rows.Select(r => r.transform.Find("NewTicker").gameObject.activeSelf));
            // Opening the unread article and closing it appends 2 after 1 on the server, and the
            // game's gamer matches.
            Play("tap NewsButton 1", "tap NextButton");
            Assert.Equal(new[] { 1, 2 }, _server.Player.Gamer.News);
            Assert.Equal(new[] { 1, 2 }, SuperNovaModelManager.Instance.Get<Gamer>().News);
            // Nothing unread remains, so the menu's news badge is off.
            Assert.False(Lit("MenuPanel/NewsBadge"));
        }

        [Fact]
        public void Gifts_ClaimAllRevealsEachAndGrantsBoth_AndTheirBadgesGoOff()
        {
            StartAtHome();
            // Cash before the claim, so the grant is checked as a difference.
            long cash = _server.Player.ItemCount(GameServer.Ids.Cash);
            Play("back");
            Assert.Equal(2, _server.Player.Gifts.Gifts.Count);
            // Two gifts wait, and three badges are lit, from the gift box up to the Home button.
            Assert.True(Lit("MenuPanel/Gifts/GiftsBadge") && Lit("MenuPanel/GiftBadge") && Lit("MenuButton/HomeBadge"));

            Play("tap ClaimAllButton");
            Assert.Equal("Popups/GiftRevealCutIn", TopPopup());
            // One Next per revealed gift.
            Play("tap NextButton", "tap NextButton");
            Assert.Null(TopPopup());
            Assert.Empty(_server.Player.Gifts.Gifts);
            Assert.Empty(SuperNovaModelManager.Instance.Get<GamerGifts>().Gifts);
            Assert.Equal(cash + 1000, _server.Player.ItemCount(GameServer.Ids.Cash));
            // The player's credits equal the quantity of the reward that the first daily bonus
            // entry points to.
            Assert.Equal(_server.MasterData.Reward.First(r => r.RewardId == _server.MasterData.DailyBonusReward[0].Id).Quantity, _server.Player.Credits);
            Assert.False(Lit("MenuPanel/Gifts/GiftsBadge") || Lit("MenuPanel/GiftBadge"));
        }

        [Fact]
        public void Missions_ClaimingACompletedOneShowsItsRewardsThenTheLevelUp_AnIncompleteOneShowsNothing_AndGoOpensItsScreen()
        {
            // three stages cleared today, 20 XP short of level 2
            StartAtHome(player =>
            {
                player.CountMission(GameServer.Ids.MissionStageClear, 0, 3);
                player.Gamer.Xp = 80;
            });
            Play("back");
            // The completed mission lights the missions badge.
            Assert.True(Lit("MenuPanel/Missions/MissionsBadge"));

            // the level-up shows over the mission's reward cut-in, whose reward and XP are a tap each
            var printed = Play("tap ClaimMissionButton 1", "show", "tap OkButton", "show", "tap NextButton", "tap NextButton");
            Assert.Contains("show: popup Popups/PlayerLevelUpCutIn", printed);
            Assert.Contains("show:   currentLevel \"2\"", printed);
            Assert.Contains("show: popup Popups/MissionRewardCutIn", printed);
            Assert.Contains("show:   Quantity \"2\"", printed);
            Assert.Null(TopPopup());
            Assert.Contains(4, _server.Player.Gamer.DailyClaimedMissions);
            // XP goes from 80 to 110, past the 100 needed for level 2, hence the level-up.
            Assert.Equal(110, _server.Player.Gamer.Xp);
            Assert.False(Lit("MenuPanel/Missions/MissionsBadge"));

            // the gacha draw is not done: refused, no reward shows
            Play("tap ClaimMissionButton 1");
            // The second claim is refused: mission 3 stays unclaimed and no reward cut-in opens.
            Assert.DoesNotContain(3, _server.Player.Gamer.DailyClaimedMissions);
            Assert.NotEqual("Popups/MissionRewardCutIn", TopPopup());
            // Go on the row opens the mission's screen, here the gacha scene.
            Play("back", "tap GoButton 1");
            Assert.Equal("GachaScene", SceneSystemController.instance.CurrentScene);
        }

        [Fact]
        public void Tutorial_ANewPlayerIsTalkedToAtHome_ThePointedPlayButtonLeadsOn_AndEachStepIsRecordedOnBoth()
        {
            // the news read and today's bonus taken, so that nothing else comes up at Home
            StartServer(true);
            // Every master-data article read and day 1 of the bonus taken today, so neither news
            // nor the bonus popup comes up at Home.
            _server.Player.Gamer.News = _server.MasterData.News.Keys.ToArray();
            _server.Player.Gamer.DailyBonuses["1"] = new DailyBonus { Day = 1, LastClaimDay = (int)_server.Player.Today };
            SceneManager.LoadScene(0);
            Play("tap SkipLoginButton");

            // a line, Next adds the second, Next again ends it
            Assert.True(RunUntil(() => TopPopup() == "Popups/DialogueCutIn", 20));
            Play("tap NextButton");
            // Next adds the second character line.
            Assert.Equal(2, GameObject.Find("Messages").GetComponentsInChildren<CutinCharacterModel>().Length);
            var printed = Play("tap NextButton", "list");
            // Ending the dialogue records step 1 on the server and in the game alike.
            Assert.Equal(new[] { 1 }, _server.Player.Gamer.TutorialStepsCompleted);
            Assert.Equal(new[] { 1 }, SuperNovaModelManager.Instance.Get<Gamer>().TutorialStepsCompleted);

            // the arrow over the footer's Play: tapping it plays and closes it
            Assert.Contains("list: popup Popups/ArrowPointerPopup: PhantomButton", printed);
            // Tapping the pointed button both plays and closes the arrow.
            Play("tap PhantomButton");
            Assert.Equal("PlayModeScene", SceneSystemController.instance.CurrentScene);
            Assert.True(RunUntil(() => TopPopup() == "Popups/DialogueCutIn", 5));
            Play("tap NextButton");
            Assert.Null(TopPopup());
            // Steps 2 and 3 are recorded by the time the second dialogue closes, and the
            // tutorial's own data also marks step 3 complete.
            Assert.Equal(new[] { 1, 2, 3 }, _server.Player.Gamer.TutorialStepsCompleted);
            Assert.True(BridaFen.Robocon.App.Tutorial.TutorialSystem.instance.Data.isComplete(3));
        }

        [Fact]
        public void Chat_SendsTwoMessagesAndShowsThem_SendsNoEmptyOne_AndClosingBringsTheHeaderBack()
        {
            StartAtHome();
            // The third tap on SendButton follows no typing, so only two messages may appear.
            var printed = Play("back", "tap ChatButton", "type ChatInput hello there", "tap SendButton", "type ChatInput second", "tap SendButton",
                "tap SendButton", "show");
            Assert.Equal(new[] { "show:   Message \"hello there\"", "show:   Message \"second\"" }, printed.Where(line => line.StartsWith("show:   Message")));
            // each sent just now; the background white (the chat model takes no message for a regular one)
            Assert.Equal(2, printed.Count(line => line == "show:   Timestamp \"Just now\""));
            Assert.All(GameObject.Find("ChatPanel").GetComponentsInChildren<BridaFen.Chat.Presentation.ChatMessageBackgroundColorView>(),
                view => Assert.Equal(Color.white, view.GetComponent<UnityEngine.UI.Image>().color));
            Assert.Equal(2, GameObject.Find("ChatPanel").GetComponentsInChildren<BridaFen.Chat.App.ChatMessageModel>().Length);
            Assert.Equal(500f, HeaderOffset());
            Play("tap ChatButton");
            // Closing the chat brings the header back to 0.
            Assert.Equal(0f, HeaderOffset());
        }

        [Fact]
        public void PlayerInfo_ShowsTheGamerAndVip_AndTheEnergyTimersCountOnlyWhileShort()
        {
            // 150 VIP points (VIP 1 of 3, 350 to VIP 2, arena energy up to 6); five campaign energy spent, arena energy full
            StartAtHome(player => { player.Gamer.VipPoints = 150; player.SpendCampaignEnergy(5); player.SetArenaEnergy(6); });
            // The first "show" dumps Home, including the header's energy timer; the one after the
            // tap dumps the popup.
            var printed = Play("back", "show", "tap PlayerInfoButton", "show");
            int shown = printed.IndexOf("show: popup Popups/PlayerInfoPopup");
            Assert.True(shown >= 0, string.Join(" | ", printed));
            // The popup's lines run from its own header line up to the next scene line, so lines
            // printed for Home never match here.
            var popup = printed.Skip(shown).TakeWhile(line => !line.StartsWith("show: scene")).ToList();
            // Energy "26/31" is the 31 cap less the five spent; the tag joins P with the player's
            // gamer id.
            foreach (var line in new[] { "Nickname \"Pilot\"", "Level \"LV 1\"", "Tag \"P" + GameServer.Player.GamerId + "\"", "XP \"XP 0/100\"",
                "Energy \"26/31\"", "ArenaEnergy \"6/6\"", "ArenaEnergyNext \"00:00:00\"", "VipLevel \"VIP 1 of 3\"", "VipPoints \"150/500\"",
                "VipNextLevel \"VIP 2\"", "VipPointsToNext \"350 points\"", "EnergyPurchasesPerDay \"4\"", "StoreRestocksPerDay \"4\"" })
                Assert.Contains("show:   " + line, popup);
            // the next point in under 5 minutes, all five in under 25, on the popup and the header
            double Seconds(System.Collections.Generic.IEnumerable<string> lines, string name) => System.TimeSpan.Parse(lines.First(line => line.StartsWith("show:   " + name + " \"")).Split('"')[1]).TotalSeconds;
            // One point takes 300 seconds, so the next is at most 300 away and all five at most
            // 1500; the lower bounds allow 60 seconds to have passed.
            Assert.InRange(Seconds(popup, "EnergyNext"), 240, 300);
            Assert.InRange(Seconds(printed.Take(shown), "EnergyFull"), 1440, 1500);
            // and they count down as the clock runs
            RunFor(1.5);
            Assert.True(Seconds(Play("show"), "EnergyNext") < Seconds(popup, "EnergyNext"));
            // The countdown moved, but no point was granted in 1.5 seconds.
            Assert.Equal(26, _server.Player.CampaignEnergy);
        }

        [Fact]
        public void Links_TheMenuOpensTheLegalPages_LinksTheDevice_AndLoadingAGameWithNoneLinkedStaysHome_WhileAMissionWaitsUnclaimed()
        {
            // three stages cleared today: the daily mission of three waits to be claimed
            StartAtHome(player => player.CountMission(GameServer.Ids.MissionStageClear, 0, 3));
            var logged = new System.Collections.Generic.List<string>();
            // Keeps only the log lines for opened URLs, for the LCD service and for link codes.
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("OpenURL ") || text.StartsWith("[LCD] ") || text.StartsWith("Link code")) logged.Add(text); };
            Application.logMessageReceived += log;
            try
            {
                Play("back", "tap PrivacyPolicyButton", "tap TermsOfUseButton", "tap LinkDeviceButton", "tap LoadGameButton");
            }
            finally
            {
                // Unhooked in finally, so a failing Play does not leave the handler attached for
                // later tests.
                Application.logMessageReceived -= log;
            }
            Assert.True(Lit("MenuPanel/Missions/Unclaimed"));
            // Privacy first, then terms, in tap order.
            Assert.Equal(new[] { "OpenURL http://legal.example/privacy", "OpenURL http://legal.example/terms" }, logged.Where(line => line.StartsWith("OpenURL")));
            // the platform's link code, for the other device
            Assert.Contains(logged, line => line.StartsWith("Link code: ") && line.Length > "Link code: ".Length);
            // no linked game to load: no restart, Home stays
            Assert.Contains("[LCD] no linked account to load", logged);
            // Only Login and Home were loaded: loading with nothing linked restarts nothing.
            Assert.Equal(new[] { "LoginScene", "HomeScene" }, _scenes);
            Assert.Equal("HomeScene", SceneSystemController.instance.CurrentScene);
        }
    }
}
