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
            var printed = Play("back", "tap PlayButton", "tap StoryButton", "tap Stage1Button", "show", "tap Raid2Button", "show");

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
    }
}
