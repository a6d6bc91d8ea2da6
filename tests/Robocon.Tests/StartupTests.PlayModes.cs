using System.Linq;
using BridaFen.Common;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Supernova.Client;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>The play modes from Home, by the start's taps: the menu, the story map, raids, battles and their results, survival, the arena.</summary>
    public partial class StartupTests
    {
        [Fact]
        public void PlayModes_TheMenuOpensTheStoryMap_ALockedRegionShowsItsLevel_AnUnlockedStageOpensItsDetail_AndBackClosesIt()
        {
            StartAtHome(player => player.Gamer.RobotModules["1001"] = 7);
            var printed = Play("back", "tap PlayButton", "list", "tap StoryButton", "show", "tap Stage2Button", "tap Stage1Button", "show",
                "tap LootInfoButton", "show", "back", "tap LootInfoButton 2", "show", "back", "tap BackButton", "list");

            Assert.Contains("list: scene PlayModeScene: StoryButton, ScrapRunButton, InfoButton, InfoButton", printed);
            // the second region (Foundry) opens at level 2; stage 2 stays locked until stage 1 is cleared
            Assert.Contains("show:   UnlockLevel \"UNLOCKED AT LVL 2\"", printed);
            Assert.Contains("tap Stage2Button: nothing of that name can be tapped now", printed);
            Assert.Contains("show:   StageName \"Stage 1-1\"", printed);
            Assert.Contains("show:   StageCost \"6\"", printed);
            // its rewards: cash on every clear, modules on the first
            Assert.Equal(new[] { "x100", "x5", "x3" }, printed.Where(line => line.StartsWith("show:   LootQuantity")).Select(line => line.Split('"')[1]).Take(3));
            // a reward's detail: the cash's name, value and how much is held; the parts' held
            Assert.Equal(new[] { "CASH", "VALUE 1", "HELD 5000", "HELD 7" }, new[] { "ItemName", "ItemValue", "Held" }.SelectMany(name => printed.Where(line => line.StartsWith("show:   " + name + " ")).Select(line => line.Split('"')[1])));
            Assert.Equal("list: scene StoryModeScene: Stage1Button, PrevButton, NextButton, BackButton", printed.Last(line => line.StartsWith("list: scene")));
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
        }

        [Fact]
        public void DailyMode_ItsTileOpensItsStages_OnePlayed_TakesAChance_OnBothSides_AndALockedTileShowsItsLevel()
        {
            StartAtHome();
            // a new player: the arena (level 10) and Titan Hunt (its world, level 15) are locked
            var printed = Play("back", "tap PlayButton", "show", "tap ArenaButton", "tap TitanHuntButton", "tap ScrapRunButton", "show");
            Assert.Contains("tap ArenaButton: nothing of that name can be tapped now", printed);
            Assert.Contains("tap TitanHuntButton: nothing of that name can be tapped now", printed);
            Assert.Contains("show:   UnlockLevel \"UNLOCKED AT LVL 10\"", printed);
            Assert.Contains("show:   UnlockLevel \"UNLOCKED AT LVL 15\"", printed);
            // the arena's leagues take levels from its own: no badge on its locked tile
            Assert.DoesNotContain("show:   ArenaBadge \"!\"", printed);
            Assert.Contains("show:   ModeName \"SCRAP RUN\"", printed);
            Assert.Equal("show:   ChancesLeft \"3\"", printed.First(line => line.Contains("ChancesLeft")));
            Assert.Empty(_server.Player.Arena.Events);
            // Scrap Run's map: its description, its one stage
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains("show:   Description \"Salvage parts from the scrapyard.\"", printed);

            int turns, confirmed;
            PlayBattle("Popups/StageResult", out turns, out confirmed, "tap Stage7Button", "tap SquadButton", "tap AutoButton", "tap BattleButton");
            Assert.Contains("Popups/StageResultVictoryPopup", _popups);
            Assert.Equal(1, _server.Player.Daily.Modes[1].Count);
            // the map shows the region's clear (its one stage) once
            printed = Play("tap NextButton", "show", "tap CloseButton", "tap PlayButton", "show");
            Assert.Contains("show:   RegionName \"Scrapyard CLEARED\"", printed);
            Assert.Equal("PlayModeScene", SceneSystemController.instance.CurrentScene);
            Assert.Equal("show:   ChancesLeft \"2\"", printed.Last(line => line.Contains("ChancesLeft \"") && !line.EndsWith("\"1\"")));
            // the mode cools down for an hour after a clear: its stage, tried again, shows the time left
            printed = Play("tap ScrapRunButton", "tap Stage7Button", "tap SquadButton", "show", "tap OkButton");
            Assert.Contains("show: popup Popups/CountdownPopup", printed);
            Assert.Contains(printed, line => line.StartsWith("show:   TimeLeft \"00:59:"));
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
            Assert.NotEqual("Popups/CountdownPopup", TopPopup());
        }

        [Fact]
        public void TitanHunt_OfAVeteran_IsClearedByTaps_ThenItsOneClearADayIsRefused()
        {
            StartAtHome(veteran: true);
            int turns, confirmed;
            PlayBattle("Popups/StageResult", out turns, out confirmed, "back", "tap PlayButton", "tap TitanHuntButton", "tap Stage8Button", "tap SquadButton",
                "tap AutoButton", "tap BattleButton");
            Assert.Contains("Popups/StageResultVictoryPopup", _popups);
            Assert.Equal(1, _server.Player.Daily.Modes[2].Count);
            // its chance taken: the stage, tried again, offers the reset
            var printed = Play("tap NextButton", "tap CloseButton", "show", "tap Stage8Button", "tap SquadButton");
            Assert.Contains("show:   ChancesLeft \"0\"", printed);
            Assert.Equal("Popups/NoChancesLeftPopup", TopPopup());
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
            Assert.Equal(1, _server.Player.Daily.Modes[2].Count);
        }

        [Fact]
        public void Raid_OfAThreeStarStage_ClearsItAtOnce_UntilItsDailyChancesAreUsedUp()
        {
            StartAtHome(player => player.Campaign.Stages["1"] = new CampaignProgress.GamerStage { StageId = 1, Status = CampaignProgress.StatusType.Cleared, Stars = 3 });
            int cash = _server.Player.ItemCount(GameServer.Ids.Cash);
            // the raids' XP levels the player up: the level-up shows over the raids' result
            var printed = Play("back", "tap PlayButton", "tap StoryButton", "tap Stage1Button", "show", "tap Raid2Button", "tap OkButton", "show");
            Assert.Contains("Popups/PlayerLevelUpCutIn", _popups);

            // five chances a day: the second button raids five times, the third is hidden
            Assert.Contains("show:   Raid2Count \"RAID x5\"", printed);
            Assert.DoesNotContain(printed, line => line.Contains("Raid3Count"));
            Assert.Equal("Popups/RaidResultPopup", TopPopup());
            Assert.Contains("show:   Cash \"+500\"", printed);
            Assert.Equal(cash + 500, _server.Player.ItemCount(GameServer.Ids.Cash));
            Assert.Equal(5, _server.Player.Daily.Stages["1"].Count);

            printed = Play("tap CloseButton", "tap CloseButton", "show", "tap Raid1Button", "show");
            Assert.Contains("show:   Chances \"CHANCES LEFT 0/5\"", printed);
            Assert.Equal("Popups/NoChancesLeftPopup", TopPopup());
            // the reset's price, which the player's cash pays
            Assert.Contains(printed, line => line.StartsWith("show:   CostText \""));
            Assert.Contains("show:   ButtonText \"RESET\"", printed);
            Assert.Equal(5, _server.Player.Daily.Stages["1"].Count);
        }

        [Fact]
        public void Survival_TheZoneIsChosenFirst_ThenItsCurrentStageShowsTheRivalsRobots_AndTheDaysResetsCountdownAndRival()
        {
            StartAtHome(player => player.Gamer.Xp = _server.MasterData.PlayerLevel.Max(l => l.Xp));
            var printed = Play("back", "tap PlayButton", "tap SurvivalButton", "show", "tap Zone1Button");
            Assert.Contains("show:   ZoneName \"Survival: Proving Grounds\"", printed);
            Assert.Equal(1, _server.Player.Daily.Survival.Difficulty);

            // only the current stage can be tapped
            printed = Play("tap SurvivalButton", "tap Stage2Button", "tap Stage1Button", "show", "tap EnemyDetailButton", "show");
            Assert.Contains("tap Stage2Button: nothing of that name can be tapped now", printed);
            Assert.Contains("show:   StageNumber \"1 / 3\"", printed);
            // the day's zone, its resets left, the time to the day's end and the current rival, as the server keeps them
            var day = _server.Player.Daily.Survival;
            Assert.Contains("show:   Zone \"Proving Grounds\"", printed);
            Assert.Contains("show:   Chances \"RESETS LEFT " + day.ResetChances + "\"", printed);
            Assert.Contains(printed, line => line.StartsWith("show:   Countdown \"RESETS IN "));
            Assert.Contains("show:   Enemy \"Enemy lvl " + day.CurrentEnemy.Level + ": " + day.CurrentEnemy.Nickname + "\"", printed);
            Assert.Equal("Popups/EnemyDetailPopup", TopPopup());
            Assert.Equal(_server.Player.Daily.Survival.CurrentEnemy.Deck.RobotFamilyIds.Count(id => id != 0), printed.Count(line => line.StartsWith("show:   RobotLevel")));
        }

        [Fact]
        public void LostBattle_OfOneWeakRobot_ShowsTheFailure_ItsDamageDealt_AndCloseGoesBackToTheMap()
        {
            StartAtHome(player =>
            {
                foreach (var id in new[] { "1", "2" })
                    player.Campaign.Stages[id] = new CampaignProgress.GamerStage { StageId = int.Parse(id), Status = CampaignProgress.StatusType.Cleared, Stars = 3 };
            });
            int turns, confirmed;
            // stage 3's two waves against a squad of one robot
            var battle = PlayBattle("Popups/StageResult", out turns, out confirmed, "back", "tap PlayButton", "tap StoryButton", "tap Stage3Button", "tap SquadButton",
                "tap Slot1Button", "tap [Striker]", "tap [Aya]", "tap AcceptButton", "tap BattleButton");
            Assert.Equal("Popups/StageResultFailurePopup", TopPopup());
            Assert.All(battle.Battle.PlayerTeam.Participants, robot => Assert.True(robot.IsDead));
            Assert.NotEqual(CampaignProgress.StatusType.Cleared, _server.Player.Campaign.Stages.ContainsKey("3") ? _server.Player.Campaign.Stages["3"].Status : CampaignProgress.StatusType.Locked);

            var printed = Play("tap DamageDealtButton", "show", "tap CloseButton", "tap CloseButton", "list");
            Assert.Contains("show:   RobotName \"STRIKER\"", printed);
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains(printed, line => line.StartsWith("list: scene StoryModeScene: Stage1Button, Stage2Button, Stage3Button"));
        }

        [Fact]
        public void Arena_SilverJoinedByTaps_ShowsItsNextReward_AnOpponentsRobots_AndWithNoArenaEnergyTheSquadsBattleOpensTheEnergyPopup()
        {
            // a veteran registers in Silver: the main panel shows the points to that league's next reward
            StartAtHome(player => player.SetArenaEnergy(0), veteran: true);
            var printed = Play("back", "tap PlayButton", "tap ArenaButton", "tap EnterButton 2", "tap YES", "show", "tap OpponentsButton", "tap DetailsButton 2", "show");
            Assert.Equal(2, _server.Player.Arena.Events["1"].LeagueId);
            Assert.Contains("show:   NextEP \"10 EP TO THE NEXT REWARD\"", printed);
            Assert.Equal("Popups/EnemyDetailPopup", TopPopup());
            var rival = _server.Player.EventProgress.Events["1"].NextOpponents.Opponents[1];
            Assert.Equal(rival.DefDeck.RobotFamilyIds.Count(id => id != 0), printed.Count(line => line.StartsWith("show:   RobotLevel")));

            Play("back", "tap AttackButton 2", "tap AutoButton", "tap ArenaBattleButton");
            Assert.Equal("Popups/ArenaEnergyPopup", TopPopup());
            Assert.Equal("EditDeckScene", SceneSystemController.instance.CurrentScene);
            Assert.Null(_server.Player.EventProgress.Events["1"].CurrentOpponent);
        }

        [Fact]
        public void Leaderboard_ShowsTheLeagueTopOrAroundThePlayer_AnotherLeaguesBoardByItsTap_ItsRewards_AndTheHistoryListsTheBattles_ThenTheArenaShowsItsEnd()
        {
            StartAtHome(player =>
            {
                player.Gamer.Xp = _server.MasterData.PlayerLevel.Max(l => l.Xp);
                player.RegisterArena(1, 1, 7);
                player.EventProgress.Events["1"].BattleHistory = new[] { 1, 2 }.Select(i => new BattleHistory { Opponent = new Opponent { Id = 800000 + i, Nickname = "Rival " + i }, Win = i == 1, BattleTime = GameServer.Player.Now - i }).ToArray();
            });
            // the main panel: the day's points, and those to the next reward (its amount)
            var printed = Play("back", "tap PlayButton", "tap ArenaButton", "show", "tap LeaderboardButton", "list");
            Assert.Contains("show:   DailyEP \"TODAY 0 EP\"", printed);
            Assert.Contains("show:   NextEP \"10 EP TO THE NEXT REWARD\"", printed);
            Assert.Contains("show:   NextRewardAmount \"x300\"", printed);
            // the event's leagues, and the player's league's top: the six rivals and the player, last
            Assert.Contains("list: scene LeaderboardScene: BronzeButton, SilverButton, MeButton, RewardsButton, BackButton", printed);
            Assert.Equal(Enumerable.Range(1, 7), Rows<EntryModel>().Select(row => row.Entry.Rank));
            Assert.Equal(GameServer.Player.GamerId, Rows<EntryModel>().Last().Entry.Name);

            // Me: the five around the player (the ranks above it); another league's board holds its rivals only, and no Me or Top
            printed = Play("tap MeButton", "list", "tap SilverButton", "list");
            Assert.Contains("list: scene LeaderboardScene: BronzeButton, SilverButton, TopButton, RewardsButton, BackButton", printed);
            Assert.Equal("list: scene LeaderboardScene: BronzeButton, SilverButton, RewardsButton, BackButton", printed.Last(line => line.StartsWith("list: scene")));
            Assert.Equal(6, Rows<EntryModel>().Length);
            Assert.DoesNotContain(Rows<EntryModel>(), row => row.Entry.Name == GameServer.Player.GamerId);
            Assert.Equal(new[] { Color.gray, Color.white }, Rows<ArenaLeagueSelectedTintView>().Select(tint => tint.GetComponent<UnityEngine.UI.Image>().color));

            printed = Play("tap BronzeButton", "tap MeButton", "tap RewardsButton", "show");
            Assert.Equal(new[] { 5, 6, 7 }, Rows<EntryModel>().Select(row => row.Entry.Rank));
            Assert.Contains("show:   Ranks \"RANK 1-1\"", printed);
            Assert.Contains("show:   Amount \"X3\"", printed);
            Assert.Contains("show:   Reward1 \"Cash x1000\"", printed);

            // the board's back button returns to the arena
            Play("back", "tap BackButton", "tap HistoryButton");
            Assert.Equal("BattleHistoryScene", SceneSystemController.instance.CurrentScene);
            Assert.Equal(new[] { 800001L, 800002L }, Rows<BattleHistoryModel>().Select(row => row.History.Opponent.Id));

            // back at the arena (its third visit), the event's end shows the ended popup at the next second
            Play("back");
            Assert.Equal("ArenaModeScene", SceneSystemController.instance.CurrentScene);
            SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().GetCurrentEvent().EndAt = (int)ServerTime.CurrentServerUnixTime;
            Assert.True(RunUntil(() => ErrorPopup() != null, 3), "the event's end showed no popup");
            Assert.Equal("The current event has ended.", ((MessagePopupRequestData)ErrorPopup().Request.Data).Message);
            // pushed once, not at every tick, so its button leaves the arena
            RunFor(1);
            Play("tap GO TO HOME");
            Assert.Equal("PlayModeScene", SceneSystemController.instance.CurrentScene);
        }

        /// <summary>The models of the current scene's list rows, in their order.</summary>
        static T[] Rows<T>() where T : UnityEngine.Component
        {
            return SceneSystemController.instance.CurrentController.Root.GetComponentsInChildren<T>();
        }
    }
}
