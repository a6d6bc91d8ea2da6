// The start: the play modes' scenes (the play-mode menu, the story map, survival, the arena, its
// leaderboard and battle history), as the engine stand-in's registry builds them.
using System.Linq;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Robocon.Presentation.Scripts.ArenaModeScene;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The play-mode menu: a tile a mode, each locked (its button off, its lock panel showing
        /// the unlock level) while the player is below the mode's level: the campaign (its
        /// completion), the arena, survival (its first zone); and the daily modes' tiles, one for
        /// each active daily mode of master data.
        /// </summary>
        static void PlayMode(PlayModeSceneController play)
        {
            var root = play.gameObject;
            var campaign = Child(root, "Campaign", typeof(RectTransform)).AddComponent<CampaignModel>();
            Registry.SetField(play, "_campaign", campaign);
            var campaignView = On<CampaignView>(campaign);
            Registry.SetField(campaignView, "_lockPanel", Child(campaign.gameObject, "CampaignLocked"));
            var story = Button(campaign.gameObject, "StoryButton", play, "OnStoryModeTap");
            Registry.SetField(campaignView, "_button", story);
            Badge(story.gameObject, "CampaignBadge", BadgeService.Badge.CAMPAIGN); // a region's first stage to clear
            Registry.SetField(campaignView, "_completion", Child(campaign.gameObject, "Completion", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            Registry.SetField(campaignView, "_format", "{0:0}% COMPLETE");

            var arena = Child(root, "Arena", typeof(RectTransform)).AddComponent<ArenaModel>();
            Registry.SetField(play, "_arena", arena);
            var arenaView = On<ArenaView>(arena);
            var arenaLocked = Child(arena.gameObject, "ArenaLocked");
            TextView<ArenaLevelView>(arenaLocked, "UnlockLevel", arena, "Format", "UNLOCKED AT LVL {0}");
            Registry.SetField(arenaView, "_lockPanel", arenaLocked);
            var arenaButton = Button(arena.gameObject, "ArenaButton", play, "OnArenaModeTap");
            Registry.SetField(arenaView, "_button", arenaButton);
            Badge(arenaButton.gameObject, "ArenaBadge", BadgeService.Badge.ARENA); // a league to join, or a defence to see

            // a locked survival tile goes last among the tiles
            var survival = Child(root, "Survival", typeof(RectTransform)).AddComponent<SurvivalRegionModel>();
            Registry.SetField(play, "_survival", survival);
            var survivalView = On<SurvivalView>(survival, root.AddComponent<GamerModel>());
            var survivalLocked = Child(survival.gameObject, "SurvivalLocked");
            TextView<SurvivalLevelView>(survivalLocked, "UnlockLevel", survival, "Format", "UNLOCKED AT LVL {0}");
            Registry.SetField(survivalView, "_lockPanel", survivalLocked);
            var survivalButton = Button(survival.gameObject, "SurvivalButton", play, "OnSurvivalModeTap");
            Registry.SetField(survivalView, "_button", survivalButton);
            Badge(survivalButton.gameObject, "SurvivalBadge", BadgeService.Badge.SURVIVAL); // not played today
            Registry.SetField(survivalView, "_survivalPanel", survival.gameObject);
            Registry.SetField(survivalView, "_survivalParent", root.transform);

            Registry.SetField(play, "_instantiator", List(root, "DailyModes", "PlayMode/DailyMode"));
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
            // the world shown: locked, and below its level the level it opens at
            var worldView = On<WorldView>(world);
            Registry.SetField(worldView, "_lockedPanel", Child(world.gameObject, "WorldLocked"));
            var worldLevel = Child(world.gameObject, "WorldLevel");
            Registry.SetField(worldView, "_levelPanel", worldLevel);
            Registry.SetField(worldView, "_levelText", Child(worldLevel, "UnlockLevel", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            Registry.SetField(worldView, "_levelFormat", "Unlocked at lvl {0}");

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
            // the hard and hell tabs' badges: the world's region of theirs unlocked
            Badge<WorldBadgeController>(tabs[1].gameObject, "HardRegionBadge", BadgeService.Badge.HARDREGION, world);
            Badge<WorldBadgeController>(tabs[2].gameObject, "HellRegionBadge", BadgeService.Badge.HELLREGION, world);
            Registry.SetField(story, "_worldPopulator", populator);
            // a daily mode's map: its description and chances left
            var daily = Child(root, "DailyMode", typeof(RectTransform)).AddComponent<DailyModeModel>();
            Registry.SetField(populator, "_dailyModel", daily);
            TextView<DailyModeChancesLeftView>(daily.gameObject, "ChancesLeft", daily);
            var description = Child(daily.gameObject, "Description", typeof(RectTransform), typeof(Text));
            description.SetActive(false);
            Registry.SetField(populator, "_subText", description.GetComponent<Text>());
            var arrows = Child(root, "NextPrevPanel");
            // (their badges: a hard or hell region unlocked in a world before, any region in a world after)
            Badge<WorldBadgeController>(Button(arrows, "PrevButton", story, "OnPrevArrow").gameObject, "PrevWorldBadge", BadgeService.Badge.PREVWORLD, world);
            Badge<WorldBadgeController>(Button(arrows, "NextButton", story, "OnNextArrow").gameObject, "NextWorldBadge", BadgeService.Badge.NEXTWORLD, world);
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
                TextView<RaidButtonView>(Button(raid, "Raid" + i + "Button", controller, "AttemptRaid").gameObject, "Raid" + i + "Count", model, "_format", "RAID x{0}");
                Registry.SetField(detail, "raid" + i, model);
            }
            // its rewards (a cleared stage's one-time rewards left out), their quantities
            var loot = Enumerable.Range(1, 3).Select(i => Child(details, "Loot" + i).AddComponent<RewardModel>()).ToArray();
            foreach (var reward in loot)
            {
                TextView<RewardQuantityView>(reward.gameObject, "LootQuantity", reward, "_itemsFormat", "x{0}");
                // its grade's colour, and its detail (the product's)
                Registry.SetField(On<RewardColorView>(reward), "_bg", Child(reward.gameObject, "LootColor", typeof(RectTransform), typeof(Image)).GetComponent<Image>());
                Button(reward.gameObject, "LootInfoButton", On<RewardInformationController>(reward), "OnInformationClicked");
            }
            Registry.SetField(On<StageDetailLootView>(details.GetComponent<StageDetailModel>()), "lootItems", loot.Select(reward => reward.gameObject).ToArray());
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
            // the day's zone, its resets left and the time to the day's end, and the current rival
            TextView<SurvivalDifficultyView>(root, "Zone", progress);
            TextView<SurvivalChancesView>(root, "Chances", progress, "_format", "RESETS LEFT {0}");
            TextView<SurvivalCountdownView>(root, "Countdown", progress, "_format", "RESETS IN {0:00}:{1:00}:{2:00}");
            Registry.SetField(TextView<SurvivalEnemyDetailView>(root, "Enemy", progress), "format", "Enemy lvl {0}: {1}");

            var details = Child(root, "DetailsPanel", typeof(SurvivalStageModel));
            var number = TextView<SurvivalStageNumView>(details, "StageNumber", progress);
            Registry.SetField(number, "_model2", details.GetComponent<SurvivalStageModel>());
            Button(details, "EnemyDetailButton", survival, "OnEnemyDetailClicked");
            Button(details, "SquadButton", survival, "OnStageAccept");
            Button(details, "StageBackButton", survival, "OnStageBack");
            Registry.SetField(survival, "detailsPanel", details);
        }

        /// <summary>
        /// The arena: the running event, and one of its three panels. League select lists the
        /// event's leagues (a row each, to join it or see its rewards) and the previous event's
        /// leaderboard button; the main panel holds the player's registration (win streak, points,
        /// rank, the next win-streak reward) and its buttons (opponents, leaderboard, history,
        /// rewards, back); opponent select lists the matched opponents and goes back to the main
        /// panel.
        /// </summary>
        static void Arena(ArenaModeSceneController arena)
        {
            var root = arena.gameObject;
            var arenaEvent = root.AddComponent<EventModel>();
            Registry.SetField(arena, "_event", arenaEvent);

            var leagueSelect = Child(root, "LeagueSelect", typeof(RectTransform));
            var leagues = Populator<LeaguePopulator>(leagueSelect, "Leagues", "Arena/League", "_leaguePrefab");
            Registry.SetField(leagues, "_event", arenaEvent);
            Registry.SetField(arena, "_leadeboardButton", Button(leagueSelect, "PreviousLeaderboardButton", arena, "OnPreviousLeaderBoard").gameObject);
            Registry.SetField(arena, "_leagueSelect", leagueSelect);

            var main = Child(root, "MainPanel", typeof(RectTransform));
            var registration = main.AddComponent<ArenaRegistrationEventModel>();
            Registry.SetField(registration, "_league", main.AddComponent<ArenaLeagueModel>());
            Registry.SetField(arena, "_registration", registration);
            TextView<ArenaRegistrationEventWinStreakView>(main, "WinStreak", registration, "_format", "WIN STREAK {0}");
            TextView<ArenaRegistrationEventWeeklyEPView>(main, "EventPoints", registration, "_format", "{0} EP");
            TextView<ArenaRegistrationEventRankView>(main, "Rank", registration, "_format", "RANK {0} / {1}");
            // the day's points and those to the next reward of the day's and of the event's, and
            // the time the win streak ends at
            TextView<ArenaRegistrationEventDailyEPView>(main, "DailyEP", registration, "_format", "TODAY {0} EP");
            TextView<ArenaRegistrationEventNextDailyEPView>(main, "NextDailyEP", registration, "_format", "{0} EP TO TODAY'S NEXT REWARD");
            var nextEP = TextView<ArenaRegistrationEventNextEPView>(main, "NextEP", registration, "_format", "{0} EP TO THE NEXT REWARD");
            Registry.SetField(nextEP, "_nextReward", main.AddComponent<RewardModel>());
            Registry.SetField(nextEP, "_amount", Child(nextEP.gameObject, "NextRewardAmount", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            Registry.SetField(nextEP, "_amountFormat", "x{0}");
            Registry.SetField(nextEP, "_maxOutLabel", Child(main, "MaxedOut", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            Registry.SetField(nextEP, "_maxedOutString", "All rewards reached");
            Registry.SetField(nextEP, "_hideObjects", new[] { nextEP.gameObject });
            TextView<ArenaRegistrationEventTimeToResetView>(main, "StreakEnds", registration, "_format", "STREAK ENDS IN {0}");
            var nextReward = main.AddComponent<ArenaRegistrationEventNextWinStreakRewardView>();
            Registry.SetField(nextReward, "_model", registration);
            Registry.SetField(nextReward, "_battleRewardmodel", main.AddComponent<ArenaBattleRewardsModel>());
            Button(main, "OpponentsButton", arena, "OnOpponents");
            Button(main, "LeaderboardButton", arena, "OnLeaderBoard");
            // (its badge: a defence fought since the history was last seen)
            Badge(Button(main, "HistoryButton", arena, "OnHistory").gameObject, "HistoryBadge", BadgeService.Badge.ARENAHISTORY);
            Button(main, "LeagueRewardButton", arena, "OnLeagueReward");
            Button(main, "DailyRewardButton", arena, "OnDailyEPReward");
            Button(main, "BackButton", arena, "OnBack");
            Registry.SetField(arena, "_mainPanel", main);

            var opponentSelect = Child(root, "OpponentSelect", typeof(RectTransform));
            var opponents = Populator<OpponentPopulator>(opponentSelect, "Opponents", "Arena/Opponent", "_OpponentPrefab");
            Registry.SetField(opponents, "_controller", arena);
            Registry.SetField(opponents, "_event", arenaEvent);
            Button(opponentSelect, "OpponentsBackButton", arena, "OnMainPanel");
            Registry.SetField(arena, "_opponentSelect", opponentSelect);
        }

        /// <summary>
        /// An event's leaderboard: its leagues, the league shown (its list, the top or, in the
        /// player's league, the entries around the player, switched by the Top and Me buttons) and
        /// its rewards.
        /// </summary>
        static void Leaderboard(LeaderboardSceneController leaderboard)
        {
            var root = leaderboard.gameObject;
            var shown = root.AddComponent<EventModel>();
            Registry.SetField(leaderboard, "_event", shown);
            var league = root.AddComponent<ArenaLeagueModel>();
            Registry.SetField(leaderboard, "_league", league);
            // the event's leagues, a row each (the one shown tinted), whose tap shows its board
            var leagues = Populator<BridaFen.Robocon.Presentation.Scripts.LeaderboardScene.LeaguePopulator>(root, "Leagues", "Leaderboard/League", "_leaguePrefab");
            Registry.SetField(leagues, "_event", shown);
            Registry.SetField(leagues, "_league", league);
            Registry.SetField(leagues, "_controller", leaderboard);
            var list = Populator<BridaFen.Robocon.Presentation.Scripts.LeaderboardScene.ArenaLeagueLeaderBoardList>(root, "LeaderBoardList", "Arena/LeaderboardEntry", "_rankPrefab");
            Registry.SetField(list, "_model", league);
            Registry.SetField(list, "_topButton", Button(root, "TopButton", leaderboard, "OnTop").gameObject);
            Registry.SetField(list, "_meButton", Button(root, "MeButton", leaderboard, "OnMe").gameObject);
            Button(root, "RewardsButton", leaderboard, "OnRewards");
        }

        /// <summary>The arena's battle history: a row for each battle, newest first, and back.</summary>
        static void BattleHistory(BattleHistorySceneController history)
        {
            Registry.SetField(history, "_loader", List(history.gameObject, "Battles", "Arena/BattleHistoryRow"));
            Button(history.gameObject, "BackButton", history, "OnBack");
        }

        /// <summary>A list (a PrefabInstantiator of the resource) with the populator that fills it, its instantiator in the field.</summary>
        internal static T Populator<T>(GameObject parent, string name, string resource, string field) where T : Component
        {
            var list = List(parent, name, resource);
            var populator = list.gameObject.AddComponent<T>();
            Registry.SetField(populator, field, list);
            return populator;
        }
    }
}
