// The start: the play modes' scenes (the play-mode menu, the story map, survival, the arena, its
// leaderboard and battle history), as the engine stand-in's registry builds them.
using System.Linq;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The play-mode menu: a button for each mode.</summary>
        static void PlayMode(PlayModeSceneController play)
        {
            Button(play.gameObject, "StoryButton", play, "OnStoryModeTap");
            Button(play.gameObject, "ArenaButton", play, "OnArenaModeTap");
            Button(play.gameObject, "SurvivalButton", play, "OnSurvivalModeTap");
        }

        /// <summary>
        /// The story map: the world's name, the map that the populator loads from the world's bundle
        /// under the section tabs of its difficulties (normal, hard, hell), the previous and next
        /// world arrows and the back button. A tapped stage opens the detail panel (closed at first)
        /// with the stage on its models: its name, cost, stars and chances, the raid buttons, the
        /// enemy detail and the squad button.
        /// </summary>
        static void StoryMode(StoryModeSceneController story)
        {
            var root = story.gameObject;
            var world = Child(root, "World").AddComponent<WorldModel>();
            Registry.SetField(world, "_worldId", 1);
            Registry.SetField(story, "_worldModel", world);

            var sections = Child(root, "Sections").AddComponent<SectionGroupController>();
            var tabs = new[] { "Normal", "Hard", "Hell" }.Select(name => Child(sections.gameObject, name + "Section").AddComponent<SectionModel>()).ToList();
            Registry.SetField(sections, "_sections", tabs);
            Registry.SetField(story, "_sections", sections);
            var populator = Child(root, "Map", typeof(RectTransform)).AddComponent<WorldPopulator>();
            Registry.SetField(populator, "_worldLabel", Child(root, "WorldName", typeof(Text)).GetComponent<Text>());
            Registry.SetField(populator, "_sectionController", sections);
            foreach (var tab in tabs)
            {
                var view = tab.gameObject.AddComponent<SectionView>();
                Registry.SetField(view, "_model", tab);
                Registry.SetField(populator, "_" + tab.name.Replace("Section", "").ToLowerInvariant() + "View", view);
            }
            Registry.SetField(story, "_worldPopulator", populator);
            var arrows = Child(root, "NextPrevPanel");
            Button(arrows, "PrevButton", story, "OnPrevArrow");
            Button(arrows, "NextButton", story, "OnNextArrow");
            Registry.SetField(story, "_nextPrevPanel", arrows);
            Button(root, "BackButton", story, "OnBack");

            var details = Child(root, "DetailsPanel", typeof(StageDetailModel));
            details.SetActive(false);
            Child(details, "Stage", typeof(StageModel));
            var detail = details.AddComponent<StageDetailView>();
            Registry.SetField(detail, "_model", details.GetComponent<StageDetailModel>());
            foreach (var text in new[] { "stageName", "stageDetails", "stageCost", "chances" })
                Registry.SetField(detail, text, Child(details, char.ToUpperInvariant(text[0]) + text.Substring(1), typeof(Text)).GetComponent<Text>());
            Registry.SetField(detail, "stars", Enumerable.Range(1, 3).Select(i => Child(details, "Star" + i, typeof(Image)).GetComponent<Image>()).ToArray());
            var raids = Child(details, "RaidPanel");
            Registry.SetField(detail, "raidPanel", raids);
            for (int i = 1; i <= 3; i++)
            {
                var raid = Child(raids, "Raid" + i);
                var model = raid.AddComponent<RaidButtonModel>();
                var controller = raid.AddComponent<RaidButtonController>();
                Registry.SetField(controller, "_raidButtonModel", model);
                var label = Child(Button(raid, "Raid" + i + "Button", controller, "AttemptRaid").gameObject, "Raid" + i + "Count", typeof(Text)).AddComponent<RaidButtonView>();
                Registry.SetField(label, "_model", model);
                Registry.SetField(label, "_uiComponent", label.GetComponent<Text>());
                Registry.SetField(label, "_format", "RAID x{0}");
                Registry.SetField(detail, "raid" + i, model);
            }
            Button(details, "EnemyDetailButton", story, "OnEnemyDetailClicked");
            Button(details, "SquadButton", story, "OnSquadEdit");
            Registry.SetField(story, "detailsPanel", details);
        }

        /// <summary>
        /// Survival's zone: the day's progress, a button for each of its stages (only the current one
        /// can be tapped) and the back and reset buttons. A tapped stage opens the detail panel: its
        /// number in the zone, the rival's robots, the squad and the panel's back.
        /// </summary>
        static void Survival(SurvivalSceneController survival)
        {
            var root = survival.gameObject;
            var progress = root.AddComponent<GamerDailyModel>();
            Registry.SetField(survival, "_progressModel", progress);
            var map = root.AddComponent<SurvivalMapPopulatorView>();
            Registry.SetField(map, "_model", progress);
            var stages = Enumerable.Range(1, 3).Select(i =>
            {
                var stage = Child(root, "Stage" + i, typeof(SurvivalStageModel)).GetComponent<SurvivalStageModel>();
                var button = Button(stage.gameObject, "Stage" + i + "Button", survival, "OnStageSelect", stage);
                button.gameObject.AddComponent<SimpleRotate>();
                var view = button.gameObject.AddComponent<SurvivalStageButtonView>();
                Registry.SetField(view, "_model", progress);
                Registry.SetField(view, "_model2", stage);
                Registry.SetField(view, "_uiComponent", button);
                return stage;
            }).ToList();
            Registry.SetField(map, "_buttons", stages);
            Registry.SetField(map, "_miniMapItems", stages.Select(stage => Child(stage.gameObject, "MiniMap").AddComponent<SurvivalStageModel>()).ToList());
            Button(root, "BackButton", survival, "OnBack");
            Button(root, "ResetButton", survival, "OnReset");

            var details = Child(root, "DetailsPanel", typeof(SurvivalStageModel));
            var number = Child(details, "StageNumber", typeof(Text)).AddComponent<SurvivalStageNumView>();
            Registry.SetField(number, "_model", progress);
            Registry.SetField(number, "_model2", details.GetComponent<SurvivalStageModel>());
            Registry.SetField(number, "_uiComponent", number.GetComponent<Text>());
            Button(details, "EnemyDetailButton", survival, "OnEnemyDetailClicked");
            Button(details, "SquadButton", survival, "OnStageAccept");
            Button(details, "StageBackButton", survival, "OnStageBack");
            Registry.SetField(survival, "detailsPanel", details);
        }
    }
}
