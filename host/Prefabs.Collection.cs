// The start: the Resources prefabs of the robots and pilots (list items, detail and upgrade popups), as the
// engine stand-in's registry builds them. Only what their jobs' flows read and tap.
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.EditDeckScene;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterCollection()
        {
            // The edit deck's list items: a robot (or pilot) by name, tapped by its name (the list names
            // an item "[Name]"), puts it in the loadout.
            Registry.AddResource("EditDeck/RobotItem", () =>
            {
                var item = Item<EditDeckRobotButtonController>("RobotItem");
                var robot = Robot(item.gameObject);
                Registry.SetField(item, "_buttonGamerRobot", robot);
                return item.gameObject;
            });
            Registry.AddResource("EditDeck/PilotItem", () =>
            {
                var item = Item<EditDeckPilotButtonController>("PilotItem");
                Registry.SetField(item, "_buttonGamerPilot", GamerPilot(item.gameObject));
                return item.gameObject;
            });

            // The collection's list items: a robot (or pilot) by name, tapped by its name, opens its detail
            // scene on the list.
            Registry.AddResource("Collection/RobotItem", () =>
            {
                var item = Item<GamerRobotEditButtonController>("RobotItem", "OnEditClicked");
                var robot = Robot(item.gameObject);
                Registry.SetField(item, "_model", robot);
                // its badge: how many of its upgrades (a core module to fit or craft, the core, the grade) are ready
                var badge = Child(item.gameObject, "Badge", typeof(RectTransform), typeof(Text));
                var ready = On<GamerRobotNotificationBadgeView>(robot);
                Registry.SetField(ready, "_badge", badge);
                Registry.SetField(ready, "_text", badge.GetComponent<Text>());
                Badge<GamerRobotBadgeController>(item.gameObject, "ReadyBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.ROBOTANY, robot); // and the service's, lit by any of them
                Registry.SetField(item, "_model2", item.gameObject.AddComponent<GamerRobotListModel>());
                return item.gameObject;
            });
            Registry.AddResource("Collection/PilotItem", () =>
            {
                var item = Item<GamerPilotEditButtonController>("PilotItem", "OnEditClicked");
                var pilot = GamerPilot(item.gameObject);
                Registry.SetField(item, "_model", pilot);
                // its badge, lit while its grade's upgrade is ready (its dossiers suffice)
                var badge = item.gameObject.AddComponent<BadgeModel>();
                Registry.SetField(badge, "_badge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.PILOTANY);
                Registry.SetField(On<GamerPilotBadgeController>(badge, pilot), "_enableOnTrue", new[] { Label(item.gameObject, "Badge", "!") });
                Registry.SetField(item, "_model2", item.gameObject.AddComponent<GamerPilotListModel>());
                return item.gameObject;
            });
            // The robot detail's XP items: a row an XP item of the master data (its name and how many are
            // held), whose Use (on while one is held and the robot can gain XP) gives the robot its XP.
            Registry.AddResource("RobotDetail/XPBoost", () =>
            {
                var row = new GameObject("XPBoost", typeof(RectTransform));
                var item = row.AddComponent<ItemModel>();
                var held = row.AddComponent<GamerItemModel>();
                Registry.SetField(held, "_itemModel", item);
                TextView<ItemNameView>(row, "XPItemName", item);
                TextView<GamerItemQuantityView>(row, "XPItemHeld", held, "_format", "x{0}");
                var use = Button(row, "UseXPButton", On<ItemRobotUseController>(item), "OnTap");
                Registry.SetField(On<GamerXPBoostButtonController>(row.AddComponent<GamerRobotModel>(), held), "_button", use);
                var times = row.AddComponent<ItemTimesPerSecondView>();
                Registry.SetField(times, "_item", item);
                Registry.SetField(times, "_gamerItem", held);
                return row;
            });
            RegisterRobotPopups();
            RegisterPilotPopups();
            RegisterAIPopups();
        }

        static void RegisterRobotPopups()
        {
            // The robot detail's popups: its details (name, grade and stats) and its description; Close
            // closes each.
            Registry.AddResource("Popups/RobotDetailsPopup", () =>
            {
                var popup = Popup<RobotDetailPopupController>("RobotDetailsPopup");
                var robot = RobotViews(popup, "_model", "");
                TextView<GamerRobotAttackView>(popup.gameObject, "Attack", robot);
                TextView<GamerRobotDefenseView>(popup.gameObject, "Defense", robot);
                TextView<GamerRobotCritRateView>(popup.gameObject, "CritRate", robot);
                TextView<GamerRobotMobilityView>(popup.gameObject, "Mobility", robot);
                return Closed(popup, "CloseButton");
            });
            Registry.AddResource("Popups/RobotDescriptionPopup", () =>
            {
                var popup = Popup<RobotDescriptionPopupController>("RobotDescriptionPopup");
                var robot = popup.gameObject.AddComponent<GamerRobotModel>();
                Registry.SetField(popup, "_model", robot);
                TextView<GamerRobotNameView>(popup.gameObject, "Name", robot);
                TextView<GamerRobotDescriptionView>(popup.gameObject, "Description", robot);
                return Closed(popup, "CloseButton");
            });

            // The upgrades' popups: the grade's cut-in (the robot before and after), the core version's
            // (its new version), then the skill that version unlocked; the currency the player lacks
            // (its OK opens the bank of it); where the robot's parts come from.
            Registry.AddResource("Popups/UpgradeRobotCutIn", () =>
            {
                var popup = Popup<UpgradeRobotCutInPopupController>("UpgradeRobotCutIn");
                RobotViews(popup, "_beforeModel", "Before");
                RobotViews(popup, "_afterModel", "After");
                return Closed(popup, "OkButton");
            });
            Registry.AddResource("Popups/OsVersionUpCutIn", () =>
            {
                var popup = Popup<OSVersionUpCutInPopupController>("OsVersionUpCutIn");
                TextView<GamerRobotOSView>(popup.gameObject, "Core", RobotViews(popup, "_model", ""), "_format", "CORE {0}");
                return Closed(popup, "OkButton");
            });
            Registry.AddResource("Popups/SkillUnlockedCutIn", () =>
            {
                var popup = Popup<RobotSkillDetailPopupController>("SkillUnlockedCutIn");
                RobotViews(popup, "_robotModel", "");
                Registry.SetField(popup, "_skillModel", popup.gameObject.AddComponent<GamerRobotSkillModel>());
                return Closed(popup, "OkButton");
            });
            Registry.AddResource("Popups/InsufficientCurrencyPopup", () =>
            {
                var popup = Popup<InsufficientCurrencyPopupController>("InsufficientCurrencyPopup");
                var item = popup.gameObject.AddComponent<ItemModel>();
                Registry.SetField(popup, "_itemModel", item);
                Registry.SetField(popup, "_ascModel", popup.gameObject.AddComponent<ASCModel>());
                TextView<ItemNameView>(popup.gameObject, "Currency", item);
                Button(popup.gameObject, "OkButton", popup, "OnAction");
                return Closed(popup, "CloseButton");
            });
            // A core module's detail (a slot's: its module, how many are held), whose Install fits it in the
            // slot and closes, and whose Build crafts it.
            Registry.AddResource("Popups/CoreModuleDetailPopup", () =>
            {
                var popup = Popup<CoreModuleDetailPopupController>("CoreModuleDetailPopup");
                var module = popup.gameObject.AddComponent<CoreModuleModel>();
                Registry.SetField(popup, "_coreModuleModel", module);
                Held<GamerCoreModuleCountController>(module, Held(popup.gameObject));
                Button(popup.gameObject, "InstallButton", popup, "OnInstall");
                Button(popup.gameObject, "BuildButton", popup, "OnBuild");
                return Closed(popup, "CloseButton");
            });
            Registry.AddResource("Popups/GradePartsPopup", () =>
            {
                var popup = Popup<GradePopupController>("GradePartsPopup");
                var body = popup.gameObject.AddComponent<RobotBodyModel>();
                Registry.SetField(popup, "_model", body);
                // the parts' sources: a row a gacha, store and stage that gives them (its Go goes there)
                Registry.SetField(On<RobotBodyRobotModuleStageListController>(body), "_loader", Rows(popup.gameObject, "ItemCollect/Source"));
                return Closed(popup, "CloseButton");
            });
        }

        static void RegisterPilotPopups()
        {
            // The pilot detail's popups: its details (name, grade, organization), its description
            // (with its catch phrase) and its skill's detail (the skill's description, and its upgrade
            // while the skill can be upgraded); Close closes each.
            Registry.AddResource("Popups/PilotDetailsPopup", () =>
            {
                var popup = Popup<PilotDetailsPopupController>("PilotDetailsPopup");
                var pilot = popup.gameObject.AddComponent<GamerPilotModel>();
                Registry.SetField(popup, "_model", pilot);
                var master = PilotViews(Pilot(pilot), "");
                TextView<PilotOrganizationNameView>(popup.gameObject, "Organization", master);
                return Closed(popup, "CloseButton");
            });
            Registry.AddResource("Popups/PilotDescriptionPopup", () =>
            {
                var popup = Popup<PilotDescriptionPopupController>("PilotDescriptionPopup");
                var pilot = popup.gameObject.AddComponent<PilotModel>();
                Registry.SetField(popup, "_model", pilot);
                TextView<PilotNameView>(popup.gameObject, "Name", pilot);
                TextView<PilotDescriptionView>(popup.gameObject, "Description", pilot);
                TextView<PilotCatchPhraseView>(popup.gameObject, "CatchPhrase", pilot);
                return Closed(popup, "CloseButton");
            });
            Registry.AddResource("Popups/PilotSkillDetailPopup", () =>
            {
                var popup = Popup<GamerPilotSkillDetailPopupController>("PilotSkillDetailPopup");
                var pilot = popup.gameObject.AddComponent<GamerPilotModel>();
                Registry.SetField(popup, "_pilotModel", pilot);
                TextView<PilotNameView>(popup.gameObject, "Name", Pilot(pilot));
                var skill = PilotSkill(pilot);
                Registry.SetField(popup, "_skillModel", skill);
                var panel = Child(popup.gameObject, "UpgradePanel");
                Registry.SetField(popup, "_upgradePanel", panel);
                var upgrade = panel.AddComponent<GamerPilotSkillUpgradeController>();
                Registry.SetField(upgrade, "_model", skill);
                Registry.SetField(upgrade, "_model2", pilot);
                Registry.SetField(upgrade, "_onSuccess", Event(popup, "Close"));
                Button(panel, "SkillUpgradeButton", upgrade, "OnUpgradeClicked");
                return Closed(popup, "CloseButton");
            });

            // The upgrades' popups: the grade's cut-in (the pilot before and after); the skill points'
            // refill, whose Refill buys them (short of its cost, the bank opens) and closes it.
            Registry.AddResource("Popups/UpgradePilotCutIn", () =>
            {
                var popup = Popup<UpgradePilotCutInPopupController>("UpgradePilotCutIn");
                Registry.SetField(popup, "_beforeModel", PilotViews(Child(popup.gameObject, "Before").AddComponent<PilotModel>(), "Before"));
                Registry.SetField(popup, "_afterModel", PilotViews(Child(popup.gameObject, "After").AddComponent<PilotModel>(), "After"));
                return Closed(popup, "OkButton");
            });
            // A pilot unlocked (PilotUnlockController): its name and grade.
            Registry.AddResource("Popups/UnlockPilotCutIn", () =>
            {
                var popup = Popup<PilotUnlockCutInPopupController>("UnlockPilotCutIn");
                var pilot = popup.gameObject.AddComponent<PilotModel>();
                Registry.SetField(popup, "_model", pilot);
                PilotViews(pilot, "");
                return Closed(popup, "OkButton");
            });
            Registry.AddResource("Popups/RefillSkillPointsPopup", () =>
            {
                var popup = Popup<RefillSkillPointsPopupController>("RefillSkillPointsPopup");
                var gamer = popup.gameObject.AddComponent<GamerModel>();
                var cost = popup.gameObject.AddComponent<CostPatternModel>();
                Registry.SetField(popup, "_gamer", gamer);
                Registry.SetField(popup, "_model", cost);
                var refill = On<GamerStatsSkillPointsRefillController>(gamer, cost);
                Registry.SetField(refill, "_onConfirmed", Event(popup, "Close"));
                Button(popup.gameObject, "RefillButton", refill, "OnConfirmRefill");
                return Closed(popup, "CloseButton");
            });
        }

        static void RegisterAIPopups()
        {
            // The robot's AI chips: the robot's name and a slot for each chip of the master data (its
            // name), whose tap fits a held chip, which closes the popup, or opens the chip's detail; a
            // buff's kicker text.
            Registry.AddResource("Popups/AIEquippedPopup", () =>
            {
                var popup = Popup<AIEquippedPopupController>("AIEquippedPopup");
                var go = popup.gameObject;
                var robot = go.AddComponent<GamerRobotModel>();
                var body = go.AddComponent<RobotBodyModel>();
                Registry.SetField(robot, "_bodyModel", body);
                Registry.SetField(popup, "_robotModel", robot);
                TextView<GamerRobotNameView>(go, "Name", robot);
                var chips = new AIModel[2];
                for (int i = 0; i < chips.Length; i++)
                {
                    var chip = chips[i] = Child(go, "Chip" + (i + 1)).AddComponent<AIModel>();
                    TextView<GamerAINameView>(go, "Chip" + (i + 1) + "Name", chip);
                    var craft = chip.gameObject.AddComponent<GamerAICraftModel>();
                    Registry.SetField(craft, "_aiSource", chip);
                    var fit = On<BridaFen.Robocon.Presentation.Scripts.CollectionScene.AIButtonController>(chip, craft, body);
                    Registry.SetField(fit, "_onAIInstalled", Event(popup, "Close"));
                    Button(go, "Chip" + (i + 1) + "Button", fit, "OnDetailClicked");
                }
                Registry.SetField(popup, "_chips", chips);
                // the fitted chip's removal (back to those held)
                var remove = go.AddComponent<BridaFen.Robocon.Presentation.Common.AIPopup.RemoveAIController>();
                Registry.SetField(remove, "robotModel", robot);
                Registry.SetField(remove, "successModel", go.AddComponent<ActionModel>());
                Button(go, "RemoveButton", remove, "OnAction");
                return Closed(popup, "CloseButton");
            });
            Registry.AddResource("KickerText/KickerText", () => new GameObject("Kicker", typeof(RectTransform), typeof(Text)));

            // A chip's detail: its name, range and primary target, and its recipe (the chip modules it
            // takes, each's tap shows where it is collected).
            Registry.AddResource("Popups/AIDetailPopup", () =>
            {
                var popup = Popup<AIDetailPopupController>("AIDetailPopup");
                var go = popup.gameObject;
                var chip = go.AddComponent<AIModel>();
                Registry.SetField(popup, "_model", chip);
                TextView<GamerAINameView>(go, "Name", chip);
                TextView<GamerAIRangeView>(go, "Range", chip);
                TextView<GamerAIPrimaryTargetView>(go, "PrimaryTarget", chip);
                // how many are held, the level it needs, and the crafting slots free
                Held<GamerAICountController>(chip, Held(go));
                TextView<GamerAILevelRequiredView>(go, "LevelRequired", chip, "_format", "LV {0}");
                TextView<GamerCraftSlotsView>(go, "CraftSlots", go.AddComponent<GamerModel>(), "_format", "{0}/{1} SLOTS FREE");
                var recipe = go.AddComponent<GamerAIRecipeView>();
                Registry.SetField(recipe, "_model", chip);
                Registry.SetField(recipe, "_actionButton", null);
                for (int i = 1; i <= 4; i++)
                {
                    var material = Child(go, "Material" + i);
                    var detail = material.AddComponent<BridaFen.Robocon.Presentation.Common.AIPopup.AIDetailController>();
                    Registry.SetField(detail, i == 1 ? "_aiChipModuleModel" : "_aiModel", null);
                    var model = i == 1 ? (Component)material.AddComponent<AIModel>() : material.AddComponent<AIChipModuleModel>();
                    Registry.SetField(detail, i == 1 ? "_aiModel" : "_aiChipModuleModel", model);
                    if (i > 1) Held<GamerAIChipModuleCountController>(model, Held(material, "Material" + i + "Held", "{0}"));
                    Registry.SetField(recipe, "_material" + i, material);
                    Registry.SetField(recipe, "_materialNeeded" + i, Child(material, "Material" + i + "Needed", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                    Button(material, "Material" + i + "Button", detail, "OnAction");
                }
                return Closed(popup, "CloseButton");
            });

            // Where a chip (or chip module) is collected: a row for each stage, gacha or store that gives
            // it, whose Go goes there.
            Registry.AddResource("Popups/ItemCollectPopup", () =>
            {
                var popup = Popup<ItemCollectPopupController>("ItemCollectPopup");
                var go = popup.gameObject;
                Registry.SetField(popup, "_aiChipModule", Sources<BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup.AIChipModuleCollectPopulator>(Child(go, "ModuleSources").AddComponent<AIChipModuleModel>()));
                Registry.SetField(popup, "_aiChip", Sources<BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup.AIChipCollectPopulator>(Child(go, "ChipSources").AddComponent<AIModel>()));
                // and the master data's go-to rows of the product (shown while it has any)
                var product = Child(go, "GoTos").AddComponent<ProductModel>();
                Registry.SetField(popup, "_productModel", product);
                Registry.SetField(On<ProductStageListController>(product), "_loader", Rows(product.gameObject, "ItemCollect/GoTo"));
                Registry.SetField(On<ProductHasProductGoTosController>(product), "_enableOnTrue", new[] { Child(product.gameObject, "GoToPanel") });
                return Closed(popup, "CloseButton");
            });
            // A go-to row: its comment, and its Go (on where it can be gotten to) to its stage or store.
            Registry.AddResource("ItemCollect/GoTo", () =>
            {
                var row = new GameObject("GoTo", typeof(RectTransform));
                var goTo = row.AddComponent<ProductGoToModel>();
                var source = row.AddComponent<BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup.ItemCollectController>();
                Registry.SetField(goTo, "_stageModel", row.AddComponent<StageModel>());
                Registry.SetField(goTo, "_storeModel", row.AddComponent<StoreModel>());
                Registry.SetField(goTo, "_gachaModel", null);
                Registry.SetField(source, "_stageModel", row.GetComponent<StageModel>());
                Registry.SetField(source, "_storeModel", row.GetComponent<StoreModel>());
                Registry.SetField(source, "_gachaModel", row.AddComponent<ServerGachaModel>());
                TextView<ProductGoToDestCommentView>(row, "GoToComment", goTo);
                Registry.SetField(On<ProductGoToCanBeGottenToController>(goTo), "_interactableOnTrue", new Selectable[] { Button(row, "GoToButton", source, "OnAction") });
                return row;
            });
            Registry.AddResource("ItemCollect/Source", () =>
            {
                var row = new GameObject("Source", typeof(RectTransform));
                var source = row.AddComponent<BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup.ItemCollectController>();
                Registry.SetField(source, "_stageModel", row.AddComponent<StageModel>());
                Registry.SetField(source, "_gachaModel", row.AddComponent<ServerGachaModel>());
                Registry.SetField(source, "_storeModel", row.AddComponent<StoreModel>());
                Button(row, "GoButton", source, "OnAction");
                return row;
            });
        }

        /// <summary>How many of the model's object the player holds (the controller's count, on the player's model), into the count.</summary>
        internal static void Held<T>(Component model, GamerObjectCountModel count) where T : Component
        {
            Registry.SetField(On<T>(model.gameObject.AddComponent<GamerModel>(), model), "_countModel", count);
        }

        /// <summary>A count of what the player holds, its text under the parent.</summary>
        internal static GamerObjectCountModel Held(GameObject parent, string name = "Held", string format = "HELD {0}")
        {
            var count = parent.AddComponent<GamerObjectCountModel>();
            TextView<GamerObjectCountView>(parent, name, count, "_format", format);
            return count;
        }

        /// <summary>A text under the parent with its label, which a view shows or hides.</summary>
        internal static GameObject Label(GameObject parent, string name, string label)
        {
            var text = Child(parent, name, typeof(RectTransform), typeof(Text));
            text.GetComponent<Text>().text = label;
            return text;
        }

        /// <summary>The model's list of where it is collected (the populator's rows), with its panels for none and some.</summary>
        static Component Sources<T>(Component model) where T : MonoBehaviour
        {
            var populator = On<T>(model);
            Registry.SetField(populator, "_loader", Rows(model.gameObject, "ItemCollect/Source"));
            Registry.SetField(populator, "_noItemPanel", Child(model.gameObject, "NoSourcePanel"));
            Registry.SetField(populator, "_yesItemPanel", Child(model.gameObject, "SourcePanel"));
            return model;
        }

        /// <summary>The pilot's name and grade (their names after the prefix), beside the model.</summary>
        static PilotModel PilotViews(PilotModel pilot, string prefix)
        {
            TextView<PilotNameView>(pilot.gameObject, prefix + "Name", pilot);
            TextView<PilotGradeView>(pilot.gameObject, prefix + "Grade", pilot);
            return pilot;
        }

        /// <summary>The popup's robot model (its field), with the robot's name, grade and HP (their names after the prefix).</summary>
        static GamerRobotModel RobotViews(Component popup, string field, string prefix)
        {
            var robot = Child(popup.gameObject, prefix + "Robot").AddComponent<GamerRobotModel>();
            Registry.SetField(popup, field, robot);
            TextView<GamerRobotNameView>(popup.gameObject, prefix + "Name", robot);
            TextView<GamerRobotGradeView>(popup.gameObject, prefix + "Grade", robot);
            TextView<GamerRobotHPView>(popup.gameObject, prefix + "HP", robot);
            return robot;
        }

        /// <summary>The popup's object, with a button that closes it.</summary>
        static GameObject Closed(BasePopupController popup, string button)
        {
            Button(popup.gameObject, button, popup, "Close");
            return popup.gameObject;
        }

        /// <summary>A list item: a button whose tap runs the controller's method.</summary>
        static T Item<T>(string name, string method = "OnSelect") where T : MonoBehaviour
        {
            var item = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(Button));
            var controller = item.AddComponent<T>();
            Registry.Wire(item.GetComponent<Button>().onClick, controller, method);
            return controller;
        }

        /// <summary>A robot list item's models: the list sets the complete robot, which hands its gamer robot on; its name shows.</summary>
        static GamerRobotModel Robot(GameObject item)
        {
            var complete = item.AddComponent<CompleteRobotModel>();
            var robot = item.AddComponent<GamerRobotModel>();
            Registry.SetField(complete, "_robotModel", robot);
            foreach (var field in new[] { "_pilotModel", "_statsModel", "_bodyModel" })
                Registry.SetField(complete, field, null);
            TextView<GamerRobotNameView>(item, "Name", robot);
            // A survival squad's robot: the health and skill gauge it kept from the last battle (a bar and
            // the points), or that it fell; shown only where the list has the robots' status.
            var status = Child(item, "Status", typeof(RectTransform), typeof(LayoutElement));
            Registry.SetField(On<CompleteRobotHasStatusView>(complete), "_statusViewPanel", status);
            Registry.SetField(On<CompleteRobotStatusActiveView>(complete), "_uiComponent", status.GetComponent<LayoutElement>());
            UIView<CompleteRobotHPView, Slider>(status, "HP", complete);
            UIView<CompleteRobotDeadView, Image>(status, "Fallen", complete);
            UIView<CompleteRobotSkillGaugeView, Slider>(status, "SkillGaugeBar", complete);
            TextView<CompleteRobotSkillCountView>(status, "SkillGauge", complete);
            return robot;
        }

        /// <summary>A pilot list item's model, which the list sets; its name shows.</summary>
        static GamerPilotModel GamerPilot(GameObject item)
        {
            var pilot = item.AddComponent<GamerPilotModel>();
            TextView<PilotNameView>(item, "Name", Pilot(pilot));
            return pilot;
        }
    }
}
