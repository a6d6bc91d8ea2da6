using System.Linq;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.EditDeck;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    public partial class StartupTests
    {
        [Fact]
        public void EditDeck_TwoRobotsAndPilotsInTheSquad_OneSwapped_AndTheServerKeepsIt()
        {
            StartAtHome();
            // The story's squad button pushes the scene with the deck of the stage's region.
            var region = _server.MasterData.Region[_server.MasterData.Stage[1].RegionId];
            TapInNextFrame(() => SceneSystemController.instance.Push(new SceneRequestModel<EditDeckSceneModel>("EditDeckScene",
                new EditDeckSceneModel(region.DeckId, deck => BattleService.instance.StartCampaignBattle(1, deck)))));
            // a pilot needs a robot in the loadout first
            var printed = Play("back", "tap Slot1Button", "tap [Aya]", "show", "tap [Striker]", "tap [Aya]", "tap AcceptButton",
                "tap Slot2Button", "tap [Longshot]", "tap [Bram]", "tap AcceptButton", "tap Slot1Button", "tap [Bulwark]", "tap AcceptButton", "show");
            int shown = printed.FindLastIndex(line => line == "show: scene EditDeckScene");
            Assert.DoesNotContain(printed.Take(shown), line => line.StartsWith("show:   LoadoutPilotName"));
            Assert.Contains("show:   Robot1Name \"BULWARK\"", printed.Skip(shown));
            Assert.Contains("show:   Pilot1Name \"AYA\"", printed.Skip(shown));
            Assert.Contains("show:   Robot2Name \"LONGSHOT\"", printed.Skip(shown));
            Assert.Contains("show:   Pilot2Name \"BRAM\"", printed.Skip(shown));

            // The squad's battle button: the server keeps the deck under the region's id, pilots by family.
            var editDeck = Object.FindObjectOfType<EditDeckSceneController>();
            TapInNextFrame(() => editDeck.OnBattle(-1));
            Assert.True(RunUntil(() => _server.Player.Gamer.Decks.ContainsKey(region.DeckId.ToString()) || ErrorPopup() != null, 10));
            var kept = _server.Player.Gamer.Decks[region.DeckId.ToString()];
            Assert.Equal(new[] { 3, 2, 0, 0, 0 }, kept.RobotFamilyIds);
            Assert.Equal(new[] { 1, 2, 0, 0, 0 }, kept.PilotIds);
        }

        [Fact]
        public void Collection_ListsTheRobotsAndPilots_SortsAndFilters_AndAnItemOpensItsDetail()
        {
            var gamer = StartAtHome();
            var printed = Play("back", "tap RobotsButton", "show", "tap RobotSortButton", "show", "tap [Longshot]", "show");
            Assert.Equal(new[] { "BULWARK", "LONGSHOT", "STRIKER", "STRIKER", "LONGSHOT", "BULWARK" }, Shown(printed, "Name").Take(6));
            Assert.Equal("RobotDetailScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains("show:   HP \"500\"", printed);
            Assert.Contains("show:   Attack \"60\"", printed);

            // the manufacturer filter (ManufacturerFilterController.AddFilter) keeps Fen Heavy Industries' robots
            TapInNextFrame(() => gamer.AddRobotFilterFunction(_server.MasterData.Manufacturer[2].Filter));
            printed = Play("tap BackButton", "tap PilotsTab", "tap RaceCyborgButton", "show", "tap [Bram]", "show", "tap BackButton", "tap RobotsTab", "show");
            Assert.Equal(new[] { "BRAM", "BRAM", "LONGSHOT" }, Shown(printed, "Name"));
            Assert.Contains("show: scene PilotDetailScene", printed);
        }

        /// <summary>The texts shown of the objects of that name, in order.</summary>
        static string[] Shown(System.Collections.Generic.IEnumerable<string> printed, string name)
        {
            string prefix = "show:   " + name + " \"";
            return printed.Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length).TrimEnd('"')).ToArray();
        }
    }
}
