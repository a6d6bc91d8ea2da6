using System.Linq;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Networking.Responses;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>The play modes from Home, by the start's taps: the menu, the story map, raids, battles and their results, survival, the arena.</summary>
    public partial class StartupTests
    {
        [Fact]
        public void PlayModes_TheMenuOpensTheStoryMap_WhoseUnlockedStageOpensItsDetail_AndBackClosesIt()
        {
            StartAtHome();
            var printed = Play("back", "tap PlayButton", "list", "tap StoryButton", "tap Stage2Button", "tap Stage1Button", "show", "tap BackButton", "list");

            Assert.Contains("list: scene PlayModeScene: StoryButton, ArenaButton, SurvivalButton", printed);
            // stage 2 stays locked until stage 1 is cleared
            Assert.Contains("tap Stage2Button: nothing of that name can be tapped now", printed);
            Assert.Contains("show:   StageName \"Stage 1-1\"", printed);
            Assert.Contains("show:   StageCost \"6\"", printed);
            Assert.Equal("list: scene StoryModeScene: Stage1Button, PrevButton, NextButton, BackButton", printed.Last(line => line.StartsWith("list: scene")));
            Assert.Equal("StoryModeScene", SceneSystemController.instance.CurrentScene);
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

            printed = Play("tap CloseButton", "tap CloseButton", "show", "tap Raid1Button");
            Assert.Contains("show:   Chances \"CHANCES LEFT 0/5\"", printed);
            Assert.Equal("Popups/NoChancesLeftPopup", TopPopup());
            Assert.Equal(5, _server.Player.Daily.Stages["1"].Count);
        }

        [Fact]
        public void Survival_TheZoneIsChosenFirst_ThenItsCurrentStageShowsTheRivalsRobots()
        {
            StartAtHome(player => player.Gamer.Xp = _server.MasterData.PlayerLevel.Max(l => l.Xp));
            var printed = Play("back", "tap PlayButton", "tap SurvivalButton", "show", "tap Zone1Button");
            Assert.Contains("show:   ZoneName \"Survival: Proving Grounds\"", printed);
            Assert.Equal(1, _server.Player.Daily.Survival.Difficulty);

            // only the current stage can be tapped
            printed = Play("tap SurvivalButton", "tap Stage2Button", "tap Stage1Button", "show", "tap EnemyDetailButton", "show");
            Assert.Contains("tap Stage2Button: nothing of that name can be tapped now", printed);
            Assert.Contains("show:   StageNumber \"1 / 3\"", printed);
            Assert.Equal("Popups/EnemyDetailPopup", TopPopup());
            Assert.Equal(_server.Player.Daily.Survival.CurrentEnemy.Deck.RobotFamilyIds.Count(id => id != 0), printed.Count(line => line.StartsWith("show:   RobotLevel")));
        }
    }
}
