using System.Linq;
using BridaFen.MVP.Scenes;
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
    }
}
