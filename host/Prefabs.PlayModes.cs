// The start: the play modes' Resources prefabs and popups (the story map, raids, the battle's
// pause and results, survival, the arena and its leaderboard), as the engine stand-in's registry
// builds them.
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.Robocon.Presentation.RatingPrompt;
using BridaFen.Robocon.Presentation.Scripts.ArenaModeScene;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;
using BridaFen.Robocon.Presentation.Scripts.Popups.NoChancesLeftPopup;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static BridaFen.Robocon.Domain.Model.Const;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterPlayModes()
        {
            // The story maps (prefabs in their worlds' asset bundles): the first world's two
            // regions of three stages, and Scrap Run's and Titan Hunt's worlds, each its one region of one stage.
            Registry.AddResource("Bundles/worlds~1/Map", () => WorldMap(new[] { 1, 1, 2, 3 }, new[] { 2, 4, 5, 6 }));
            Registry.AddResource("Bundles/worlds~2/Map", () => WorldMap(new[] { 3, 7 }));
            Registry.AddResource("Bundles/worlds~3/Map", () => WorldMap(new[] { 4, 8 }));

            // A daily mode's tile: its name and banner, the chances left of its daily clear limit,
            // the time left of its cooldown, its info (the mode's page) and badge; its button
            // (named after the mode) opens the mode's stages, and is off while the lock panel shows
            // the level its world opens at.
            Registry.AddResource("PlayMode/DailyMode", () =>
            {
                var tile = new GameObject("DailyMode", typeof(RectTransform));
                var mode = tile.AddComponent<DailyModeModel>();
                var view = On<DailyModeView>(mode);
                Registry.SetField(view, "_me", tile);
                var button = Scenes.Child(tile, "DailyModeButton", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
                Registry.SetField(view, "_button", button);
                ButtonName<DailyModeButtonName>(tile, mode, button);
                Registry.SetField(view, "_text", Scenes.Child(tile, "ModeName", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                var banner = Scenes.Child(tile, "Banner", typeof(RectTransform), typeof(Image)).AddComponent<AssetBundleAutomaticLoader>();
                Registry.SetField(banner, "_target", banner.GetComponent<Image>());
                Registry.SetField(view, "_imageLoader", banner);
                var locked = Scenes.Child(tile, "Locked");
                TextView<DailyModeUnlockLevelView>(locked, "UnlockLevel", mode, "_format", "UNLOCKED AT LVL {0}");
                Registry.SetField(view, "_lockPanel", locked);
                TextView<DailyModeChancesLeftView>(tile, "ChancesLeft", mode);
                TextView<DailyModeClearLimitView>(tile, "ClearLimit", mode);
                var timeLeft = TextView<DailyModeTimeLeftView>(tile, "TimeLeft", mode, "_format", "{0:00}:{1:00}:{2:00}");
                Registry.SetField(timeLeft, "_parentView", timeLeft.gameObject);
                var info = tile.AddComponent<DailyModeInfoBtnView>();
                Registry.SetField(info, "_model", mode);
                Registry.SetField(info, "_button", Button(tile, "InfoButton", info, "onInfoPress").gameObject);
                Badge<DailyModeBadgeController>(tile, "DailyModeBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.DAILYMODE, mode);
                return tile;
            });

            // The stage's results: (a victory's stars,) the cash and XP earned, a row for each reward
            // and one for each robot of the squad (its XP), drawn one section after another; the
            // buttons show once they are drawn. A lost stage shows a tip. A victory's Next goes
            // back to the map (or the survival zone), Play Again to the map; clearing a stage
            // that master data lists asks for a rating, once. Raids show the same results.
            Registry.AddResource("Popups/StageResultVictoryPopup", () =>
            {
                var popup = Popup<StageResultVictoryPopupController>("StageResultVictoryPopup");
                var buttons = StageResult(popup, "_model", "_sections", true);
                Registry.SetField(popup, "_playAgainButton", Button(buttons, "PlayAgainButton", popup, "PlayAgain").gameObject);
                Button(buttons, "NextButton", popup, "OnNextClicked");
                Button(buttons, "DamageDealtButton", popup, "OnDamageDealtClicked");
                Registry.SetField(popup.gameObject.AddComponent<RatingPromptStageTrigger>(), "_tracker", popup.gameObject.AddComponent<RatingPromptTracker>());
                return popup.gameObject;
            });
            Registry.AddResource("Popups/StageResultFailurePopup", () =>
            {
                var popup = Popup<StageResultFailurePopupController>("StageResultFailurePopup");
                var buttons = StageResult(popup, "_model", "_sections");
                var tip = Scenes.Child(popup.gameObject, "Tip").AddComponent<LoadingTipsModel>();
                Registry.SetField(popup, "_tipsModel", tip);
                TextView<LoadingTipsTitleView>(tip.gameObject, "TipTitle", tip, "_format", "Tip {0}");
                TextView<LoadingTipsIDView>(tip.gameObject, "TipId", tip, "_format", "#{0}");
                TextView<LoadingTipsMessageView>(tip.gameObject, "TipMessage", tip);
                Button(buttons, "CloseButton", popup, "Close");
                Button(buttons, "DamageDealtButton", popup, "OnDamageDealtClicked");
                return popup.gameObject;
            });
            Registry.AddResource("Popups/RaidResultPopup", () =>
            {
                var popup = Popup<RaidResultPopupController>("RaidResultPopup");
                StageResult(popup, "_model", null);
                var glitter = popup.gameObject.AddComponent<StageResultConcurrentDrawGlitterController>();
                Registry.SetField(glitter, "_model", popup.GetComponentInChildren<StageResultModel>(true));
                Registry.SetField(glitter, "_views", popup.GetComponentsInChildren<BaseStageResultView>(true));
                Registry.SetField(popup, "_glitter", glitter);
                Button(popup.gameObject, "CloseButton", popup, "Close");
                return popup.gameObject;
            });
            Registry.AddResource("Battle/StageReward", () =>
            {
                var row = new GameObject("StageReward", typeof(RectTransform));
                var model = row.AddComponent<StageRewardModel>();
                TextView<StageRewardQuantityView>(row, "RewardQuantity", model, "_format", "x{0}");
                On<StageRewardAnimationView>(model);
                // the reward's kind, an icon each (its name here), the reward's own shown
                var types = new System.Collections.Generic.List<StageRewardTypeView.TypeGameObjectPair>();
                foreach (ProductType type in System.Enum.GetValues(typeof(ProductType)))
                {
                    var icon = Scenes.Child(row, "RewardType", typeof(RectTransform), typeof(Text));
                    icon.GetComponent<Text>().text = type.ToString();
                    icon.SetActive(false);
                    types.Add(new StageRewardTypeView.TypeGameObjectPair { Type = type, GameObjects = new System.Collections.Generic.List<GameObject> { icon } });
                }
                Registry.SetField(On<StageRewardTypeView>(model), "_types", types);
                return row;
            });
            // A robot of the squad: its name, the XP it gained and, on a level-up, LEVEL UP with
            // its stats' gains flying as kicker texts.
            Registry.AddResource("Battle/ResultRobot", () =>
            {
                var row = new GameObject("ResultRobot", typeof(RectTransform));
                var model = row.AddComponent<ResultRobotModel>();
                var robot = row.AddComponent<GamerRobotModel>();
                Registry.SetField(model, "_robot", robot);
                TextView<GamerRobotNameView>(row, "RobotName", robot);
                Registry.SetField(TextView<ResultRobotXPView>(row, "RobotXP", model, "_format", "+{0} XP"), "_zeroFormat", "+{0} XP");
                TextView<ResultRobotLevelUpView>(row, "LevelUp", model, "_format", "LEVEL UP!");
                var kicker = row.AddComponent<KickerTextController>();
                Registry.SetField(kicker, "_target", Scenes.Child(row, "Kickers", typeof(RectTransform)).transform);
                Registry.SetField(On<ResultRobotKickerView>(model), "_kickerController", kicker);
                return row;
            });
            // Each robot's damage in the battle, the most first.
            Registry.AddResource("Popups/DamageDealtPopup", () =>
            {
                var popup = Popup<DamageDealtPopupController>("DamageDealtPopup");
                Registry.SetField(popup, "_loader", Rows(popup.gameObject, "Battle/DamageDealtRow"));
                Button(popup.gameObject, "CloseButton", popup, "Close");
                return popup.gameObject;
            });
            Registry.AddResource("Battle/DamageDealtRow", () =>
            {
                var row = new GameObject("DamageDealtRow", typeof(RectTransform));
                var model = row.AddComponent<BattleParticipantModel>();
                TextView<BattleParticipantNameView>(row, "RobotName", model);
                TextView<BattleParticipantDamageView>(row, "Damage", model);
                UIView<BattleParticipantDamageDealtBarView, Slider>(row, "DamageBar", model);
                return row;
            });
            // The stores a clear unlocks, one after another; the player level reached.
            Registry.AddResource("Popups/UnlockMarketCutIn", () =>
            {
                var popup = Popup<UnlockMarketCutInPopupController>("UnlockMarketCutIn");
                Registry.SetField(popup, "_currentModel", popup.gameObject.AddComponent<StoreModel>());
                Button(popup.gameObject, "NextButton", popup, "ShowNext");
                return popup.gameObject;
            });
            // A daily clear limit reached: the reset's price (or the bank when it is too dear).
            Registry.AddResource("Popups/NoChancesLeftPopup", () =>
            {
                var popup = Popup<NoChancesLeftPopupController>("NoChancesLeftPopup");
                var cost = popup.gameObject.AddComponent<CostPatternModel>();
                Registry.SetField(popup, "_costModel", cost);
                Registry.SetField(popup, "_gamer", popup.gameObject.AddComponent<GamerModel>());
                // the reset's price and what its button does (reset, or the bank when it is too dear), or that no reset is left
                var view = On<NoChancesLeftView>(cost);
                Registry.SetField(view, "_button", Button(popup.gameObject, "ResetButton", popup, "OnAction").gameObject);
                foreach (var text in new[] { "_text", "_buttonText", "_costText" })
                    Registry.SetField(view, text, Child(popup.gameObject, char.ToUpperInvariant(text[1]) + text.Substring(2), typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                Registry.SetField(view, "_affordableFormat", "RESET");
                Registry.SetField(view, "_storeFormat", "GET CREDITS");
                Registry.SetField(view, "_noResetText", "No resets left today.");
                Registry.SetField(view, "_costFormat", "{0}");
                Button(popup.gameObject, "CloseButton", popup, "Close");
                return popup.gameObject;
            });
            // The battle's pause: play on, or stop (forfeit).
            Registry.AddResource("Popups/PausePopup", () =>
            {
                var popup = Popup<PausePopupController>("PausePopup");
                Button(popup.gameObject, "PlayButton", popup, "OnPlay");
                Button(popup.gameObject, "StopButton", popup, "OnStop");
                return popup.gameObject;
            });

            // Survival's zones, a panel for each (its name, its button that sets the difficulty,
            // or resets the day's zone when the popup is opened for a reset).
            Registry.AddResource("Popups/SelectSurvivalPopup", () =>
            {
                var popup = Popup<SurvivalPopupController>("SelectSurvivalPopup");
                var go = popup.gameObject;
                Registry.SetField(popup, "_infoText", Scenes.Child(go, "Info", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                Registry.SetField(popup, "_resetText", "Choose the zone to start again.");
                var zone = Scenes.Child(go, "Zone1", typeof(RectTransform)).AddComponent<SurvivalRegionModel>();
                TextView<SurvivalRegionNameView>(zone.gameObject, "ZoneName", zone);
                Button(zone.gameObject, "Zone1Button", popup, "SelectDifficulty", zone);
                Registry.SetField(popup, "_panels", new[] { zone });
                return go;
            });
            // A region of the story (its world's name, the region's) or a survival zone cleared: its name.
            Registry.AddResource("Popups/StageResultWorldClearVictoryPopup", () =>
            {
                var popup = Popup<StageResultWorldClearVictoryPopupController>("StageResultWorldClearVictoryPopup");
                var zone = popup.gameObject.AddComponent<SurvivalRegionModel>();
                TextView<SurvivalRegionNameView>(popup.gameObject, "ZoneName", zone);
                Registry.SetField(popup, "_survivalRegionModel", zone);
                var region = popup.gameObject.AddComponent<BridaFen.Robocon.Presentation.Common.RegionModel>();
                Registry.SetField(popup, "_regionModel", region);
                var regionName = TextView<RegionNameDificultyView>(popup.gameObject, "RegionName", region, "_formatName", "{0} CLEARED");
                Registry.SetField(regionName, "_formatDificulty", ": {0}");
                Button(popup.gameObject, "CloseButton", popup, "Close");
                return popup.gameObject;
            });
            // The enemy's robots: a row for each, with its level.
            Registry.AddResource("Popups/EnemyDetailPopup", () =>
            {
                var popup = Popup<EnemyDetailPopupController>("EnemyDetailPopup");
                var go = popup.gameObject;
                Registry.SetField(popup, "_instantiator", List(go, "Content", "Battle/EnemyRobotRow"));
                Button(go, "CloseButton", popup, "Close");
                return go;
            });
            Registry.AddResource("Battle/EnemyRobotRow", () =>
            {
                var row = new GameObject("EnemyRobotRow", typeof(RectTransform));
                var robot = row.AddComponent<CompleteRobotModel>();
                TextView<CompleteRobotSlotView>(row, "RobotSlot", robot, "_format", "#{0}");
                TextView<CompleteRobotLevelView>(row, "RobotLevel", robot, "_format", "LV {0}");
                return row;
            });

            // The arena's league row: join it (a confirmation whose YES registers) or see its
            // leaderboard rewards.
            Registry.AddResource("Arena/League", () =>
            {
                var row = new GameObject("League", typeof(RectTransform));
                var league = row.AddComponent<ArenaLeagueController>();
                Registry.SetField(league, "_model", row.AddComponent<ArenaLeagueModel>());
                Button(row, "EnterButton", league, "OnEnter");
                Button(row, "RewardsButton", league, "OnInfo");
                return row;
            });
            // A matched opponent: its strongest robot's level; attack opens the squad, details its robots.
            Registry.AddResource("Arena/Opponent", () =>
            {
                var row = new GameObject("Opponent", typeof(RectTransform));
                var opponent = row.AddComponent<ArenaOpponentController>();
                Registry.SetField(opponent, "_model", row.AddComponent<ArenaOpponentModel>());
                TextView<CompleteRobotLevelView>(row, "StrongestRobotLevel", row.AddComponent<CompleteRobotModel>(), "_format", "LV {0}");
                Button(row, "AttackButton", opponent, "OnAttack");
                Button(row, "DetailsButton", opponent, "OnDetails");
                return row;
            });
            // A league of the leaderboard: its button (named after the league) shows its board,
            // tinted while it is the one shown.
            Registry.AddResource("Leaderboard/League", () =>
            {
                var row = new GameObject("League", typeof(RectTransform));
                var league = row.AddComponent<ArenaLeagueModel>();
                var select = On<BridaFen.Robocon.Presentation.Scripts.LeaderboardScene.LeaderboardLeagueSelectController>(league);
                var button = Button(row, "LeagueButton", select, "OnSelect");
                ButtonName<LeagueButtonName>(row, league, button);
                UIView<ArenaLeagueSelectedTintView, Image>(row, "Tint", league);
                return row;
            });
            // A leaderboard's entry (rank, name, points) and a battle of the history (opponent, result).
            Registry.AddResource("Arena/LeaderboardEntry", () =>
            {
                var row = new GameObject("LeaderboardEntry", typeof(RectTransform));
                TextView<EntryView>(row, "Entry", row.AddComponent<EntryModel>(), "_format", "{0}. {1} {2} EP");
                return row;
            });
            Registry.AddResource("Arena/BattleHistoryRow", () =>
            {
                var row = new GameObject("BattleHistoryRow", typeof(RectTransform));
                var history = row.AddComponent<BattleHistoryModel>();
                Registry.SetField(history, "_opponent", row.AddComponent<ArenaOpponentModel>());
                TextView<BattleHistoryView>(row, "Battle", history, "_format", "VS {0}: {1}");
                return row;
            });

            // A league's leaderboard rewards, a row for each band of ranks (the ranks, the first
            // reward's amount, the others' names and amounts).
            Registry.AddResource("Popups/LeaderBoardRewardPopup", () => LeagueRewards<LeaderBoardRewardPopupController, LeaderboardRewardPopulator>("LeaderBoardRewardPopup", "Arena/LeaderboardReward"));
            Registry.AddResource("Arena/LeaderboardReward", () =>
            {
                var row = new GameObject("LeaderboardReward", typeof(RectTransform));
                var model = row.AddComponent<LeaderboardRewardsModel>();
                TextView<LeaderboardRewardsRangeView>(row, "Ranks", model, "_format", "RANK {0}-{1}");
                TextView<LeaderboardRewardsFeatureAmountView>(row, "Amount", model, "_format", "x{0}");
                // the band's other rewards, a line each
                var others = On<LeaderboardRewardsListGroupView>(model);
                Registry.SetField(others, "_format", "{0} x{1}");
                Registry.SetField(others, "_listGroup", new[] { 1, 2 }.Select(i => Scenes.Child(row, "Reward" + i, typeof(RectTransform), typeof(Text)).GetComponent<Text>()).ToArray());
                return row;
            });
            // A league's event point rewards, a row for each.
            Registry.AddResource("Popups/EPRewardPopup", () => LeagueRewards<EPRewardPopupController, EPRewardPopulator>("EPRewardPopup", "Arena/EpReward"));
            Registry.AddResource("Arena/EpReward", () => new GameObject("EpReward", typeof(RectTransform), typeof(EpRewardsModel)));

            // An arena battle's result: Next back to the arena (its opponents after a win), the
            // robots' damage; the cut-ins of a win streak, of the event points won and of the
            // first event point reward reached (its amount) come over it.
            Registry.AddResource("Popups/PVPResultVictoryPopup", () =>
            {
                var popup = Popup<PVPResultVictoryPopupController>("PVPResultVictoryPopup");
                Registry.SetField(popup, "_model", popup.gameObject.AddComponent<ArenaResultModel>());
                Button(popup.gameObject, "NextButton", popup, "OnNextClicked");
                Button(popup.gameObject, "DamageDealtButton", popup, "OnDamageDealtClicked");
                return popup.gameObject;
            });
            Registry.AddResource("Popups/ArenaResultCutIn", () => WithClose(Popup<ArenaResultCutInPopupController>("ArenaResultCutIn")));
            Registry.AddResource("Popups/EventPointGetCutIn", () =>
            {
                var popup = Popup<EventPointGetCutInPopupController>("EventPointGetCutIn");
                Registry.SetField(popup, "_model", popup.gameObject.AddComponent<ArenaResultModel>());
                return WithClose(popup);
            });
            Registry.AddResource("Popups/EpRewardCutIn", () =>
            {
                var popup = Popup<EPRewardCutInPopupController>("EpRewardCutIn");
                var reward = popup.gameObject.AddComponent<RewardModel>();
                Registry.SetField(popup, "_currentModel", reward);
                TextView<RewardQuantityView>(popup.gameObject, "RewardQuantity", reward);
                return WithClose(popup);
            });
        }

        /// <summary>
        /// A story map: a UI root holding the map's controller and its difficulties' panels; the
        /// normal one holds each region given (its id, then its stages' ids): the region's locked
        /// panel and, below its level, the level it unlocks at, its cut-ins (shown once it is
        /// unlocked or cleared), and a button for each of its stages (its model reads the stage's
        /// progress, its view forwards the tap to the map).
        /// </summary>
        static GameObject WorldMap(params int[][] regions)
        {
            var map = new GameObject("Map", typeof(RectTransform));
            var controller = map.AddComponent<Map>();
            var normal = Scenes.Child(map, "NormalPanel", typeof(RectTransform));
            Registry.SetField(controller, "_normal", normal);
            Registry.SetField(controller, "_hard", Scenes.Child(map, "HardPanel", typeof(RectTransform)));
            Registry.SetField(controller, "_hell", Scenes.Child(map, "HellPanel", typeof(RectTransform)));
            foreach (var ids in regions)
            {
                var region = Scenes.Child(normal, "Region" + ids[0], typeof(RectTransform)).AddComponent<BridaFen.Robocon.Presentation.Scripts.StoryModeScene.RegionModel>();
                Registry.SetField(region, "_regionId", ids[0]);
                var view = On<RegionView>(region);
                Registry.SetField(view, "_lockedPanel", Scenes.Child(region.gameObject, "RegionLocked"));
                var level = Scenes.Child(region.gameObject, "RegionLevel");
                Registry.SetField(view, "_levelPanel", level);
                Registry.SetField(view, "_levelText", Scenes.Child(level, "UnlockLevel", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                Registry.SetField(view, "_levelFormat", "Unlocked at lvl {0}");
                On<RegionCutinView>(region);
                foreach (var stage in ids.Skip(1))
                {
                    var button = Scenes.Child(region.gameObject, "Stage" + stage + "Button", typeof(RectTransform), typeof(Image), typeof(Button));
                    var model = button.AddComponent<StageButtonModel>();
                    Registry.SetField(model, "_stageId", stage);
                    var stageView = button.AddComponent<StageButtonView>();
                    Registry.SetField(stageView, "_model", model);
                    Registry.SetField(stageView, "_StageButton", button);
                    Registry.SetField(stageView, "_starPanel", null);
                    // its badges: unlocked and not played yet, and not cleared yet
                    Badge<StageButtonBadgeController>(button, "Stage" + stage + "UnlockBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.STAGEBUTTONUNLOCK, model);
                    Badge<StageButtonBadgeController>(button, "Stage" + stage + "ClearBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.STAGEBUTTONCLEAR, model);
                }
            }
            return map;
        }

        /// <summary>
        /// A stage result popup's model, its cash, XP and rewards sections drawn one after another
        /// (when the sections field is given, with the squad's robots after the rewards, and the
        /// stars first if asked), and its button panel, closed until they are drawn.
        /// </summary>
        static GameObject StageResult(BasePopupController popup, string modelField, string sectionsField, bool stars = false)
        {
            var go = popup.gameObject;
            var model = go.AddComponent<StageResultModel>();
            Registry.SetField(popup, modelField, model);
            var gold = TextView<StageResultGoldView>(go, "Cash", model);
            Registry.SetField(gold, "_format", "+{0}");
            var xp = TextView<StageResultXPView>(go, "XP", model);
            Registry.SetField(xp, "_format", "+{0} XP");
            var rewards = Scenes.Child(go, "Rewards", typeof(RectTransform)).AddComponent<StageResultRewardsView>();
            Registry.SetField(rewards, "_model", model);
            Registry.SetField(rewards, "_loader", Rows(rewards.gameObject, "Battle/StageReward"));
            var buttons = Scenes.Child(go, "Buttons", typeof(RectTransform));
            if (sectionsField == null) return buttons;
            buttons.SetActive(false);
            var units = Scenes.Child(go, "Units", typeof(RectTransform)).AddComponent<StageResultUnitsView>();
            Registry.SetField(units, "_model", model);
            Registry.SetField(units, "_loader", Rows(units.gameObject, "Battle/ResultRobot"));
            var drawn = new System.Collections.Generic.List<GameObject> { gold.gameObject, xp.gameObject, rewards.gameObject, units.gameObject };
            if (stars)
            {
                // a star (a Text here) shown for each one earned; the new ones light their 3D star
                // too, whose holder the view finds beside it
                var view = Scenes.Child(go, "Stars", typeof(RectTransform)).AddComponent<StageResultStarsView>();
                view.transform.SetAsFirstSibling();
                Registry.SetField(view, "_model", model);
                Registry.SetField(view, "_3dPrefab", null);
                var holder = Scenes.Child(view.gameObject, "Stars3D").AddComponent<StageResult3DHolder>();
                var earned = new Graphic[3];
                var lit = new GameObject[3];
                for (int i = 0; i < earned.Length; i++)
                {
                    var star = Scenes.Child(view.gameObject, "Star", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                    star.text = "*";
                    star.gameObject.SetActive(false);
                    earned[i] = star;
                    lit[i] = Scenes.Child(holder.gameObject, "Star3D");
                    lit[i].SetActive(false);
                }
                Registry.SetField(view, "_stars", earned);
                Registry.SetField(holder, "_stars", lit);
                drawn.Insert(0, view.gameObject);
            }
            var sections = go.AddComponent<StageResultGlitterController>();
            Registry.SetField(sections, "_model", model);
            Registry.SetField(sections, "_sections", drawn.ToArray());
            Registry.SetField(sections, "_buttonPanel", buttons);
            Registry.SetField(popup, sectionsField, sections);
            return buttons;
        }

        /// <summary>A popup (or cut-in) with a close button.</summary>
        static GameObject WithClose(BasePopupController popup)
        {
            Button(popup.gameObject, "CloseButton", popup, "Close");
            return popup.gameObject;
        }

        /// <summary>A league's rewards popup: the league it is handed, and the list of its rewards that the populator fills.</summary>
        static GameObject LeagueRewards<TPopup, TRows>(string name, string rowResource) where TPopup : BasePopupController where TRows : Component
        {
            var popup = Popup<TPopup>(name);
            var league = popup.gameObject.AddComponent<ArenaLeagueModel>();
            Registry.SetField(popup, "_arenaLeague", league);
            Registry.SetField(Populator<TRows>(popup.gameObject, "Rewards", rowResource, "_rewardPrefab"), "_arenaLeague", league);
            return WithClose(popup);
        }

        /// <summary>A league's button: Silver gives SilverButton.</summary>
        public class LeagueButtonName : RowButtonName<ArenaLeagueModel>
        {
            protected override string Label(ArenaLeagueModel model)
            {
                return model.ArenaLeague.Name;
            }
        }

        /// <summary>A daily mode's button: "Scrap Run" gives ScrapRunButton.</summary>
        public class DailyModeButtonName : RowButtonName<DailyModeModel>
        {
            protected override string Label(DailyModeModel model)
            {
                return model.Mode == null ? null : model.Mode.Mode.Name.Replace(" ", "");
            }
        }
    }
}
