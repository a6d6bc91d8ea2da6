// The start: the scenes of the robots and pilots (collection, robot and pilot detail, edit deck), as the
// engine stand-in's registry builds them. Only what their jobs' flows read and tap.
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.EditDeckScene;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// CollectionScene: the robots' and pilots' sections, chosen by their tabs (the robots' at first); each
        /// lists the player's own by name, sorted by name (its sort button turns the order around); the robots
        /// are filtered by class and manufacturer, the pilots by race and organization. An item's tap opens its detail scene.
        /// </summary>
        static void Collection(CollectionSceneController collection)
        {
            var canvas = Child(collection.gameObject, "CollectionCanvas", typeof(RectTransform), typeof(Canvas));
            var chooser = canvas.AddComponent<SectionGroupController>();
            Registry.SetField(collection, "_listChooser", chooser);
            var robots = Section(canvas, "Robots");
            var pilots = Section(canvas, "Pilots");
            Registry.SetField(chooser, "_sections", new System.Collections.Generic.List<SectionModel> { robots, pilots });
            // the robots' badge (an upgrade ready) and the AI chips' (a craft done)
            var badges = On<BridaFen.Robocon.Presentation.Scripts.CollectionScene.GamerCollectionBadgeView>(canvas.AddComponent<GamerModel>());
            Registry.SetField(badges, "_robotBadge", Prefabs.Label(robots.gameObject, "RobotsBadge", "!"));
            Registry.SetField(badges, "_aiBadge", Prefabs.Label(canvas, "AIBadge", "!"));
            // and the tabs' (a robot's or a pilot's unlock or upgrade ready)
            Badge(robots.transform.Find("RobotsTab").gameObject, "InventoryRobotBadge", BadgeService.Badge.INVENTORYROBOT);
            Badge(pilots.transform.Find("PilotsTab").gameObject, "InventoryPilotBadge", BadgeService.Badge.INVENTORYPILOT);

            var robotList = List<GamerRobotListController, GamerRobotSortModel>(robots.GetComponent<SectionView>().MainPanel, "RobotList", "Collection/RobotItem");
            // the order's arrow on its sort button: ascending or descending
            var direction = On<GamerRobotSortOptionDirectionView>(robotList.GetComponent<GamerRobotSortModel>());
            var order = SortButton<GamerRobotSortOptionController, GamerRobotSortOptionModel>(robotList, "RobotSortButton");
            Registry.SetField(direction, "_option", order);
            Registry.SetField(direction, "_ascendingTarget", Prefabs.Label(order.gameObject, "Ascending", "A-Z"));
            Registry.SetField(direction, "_descendingTarget", Prefabs.Label(order.gameObject, "Descending", "Z-A"));
            Registry.SetField(robotList, "_deckLimitModel", null); // no squad's limit: the player's robot filters apply
            var pilotList = List<GamerPilotListController, GamerPilotSortModel>(pilots.GetComponent<SectionView>().MainPanel, "PilotList", "Collection/PilotItem");
            var pilotOrder = SortButton<GamerPilotSortOptionController, GamerPilotSortOptionModel>(pilotList, "PilotSortButton");
            var pilotDirection = On<GamerPilotSortOptionDirectionView>(pilotList.GetComponent<GamerPilotSortModel>()); // the pilots' order shown
            Registry.SetField(pilotDirection, "_option", pilotOrder);
            Registry.SetField(pilotDirection, "_ascendingTarget", Prefabs.Label(pilotList.transform.parent.gameObject, "PilotSortAscending", "A-Z"));
            Registry.SetField(pilotDirection, "_descendingTarget", Prefabs.Label(pilotList.transform.parent.gameObject, "PilotSortDescending", "Z-A"));
            var race = pilotList.gameObject.AddComponent<RaceFilterModel>();
            Registry.SetField(pilotList, "_raceFilterModel", race);
            var races = pilotList.transform.parent.gameObject.AddComponent<RaceFilterController>();
            Registry.SetField(races, "_model", race);
            foreach (var filter in new[] { "None", "Human", "Cyborg", "Psychic" })
                Button(races.gameObject, "Race" + filter + "Button", races, "FilterBy" + filter);

            // The pilots' organization filter and the robots' class filter: a button an organization or
            // class of the master data adds it to the filter, All clears it.
            var md = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            var organizations = pilotList.gameObject.AddComponent<OrganizationFilterModel>();
            Registry.SetField(pilotList, "_orgFilterModel", organizations);
            Button(races.gameObject, "OrganizationAllButton", organizations, "Clear");
            foreach (var organization in md.Organization.Values)
                Button(races.gameObject, "Organization" + organization.Name + "Button", organizations, "Add", organization.Id);
            var classes = robotList.gameObject.AddComponent<RobotClassFilterModel>();
            Registry.SetField(robotList, "_robotClassFilterModel", classes);
            Button(robotList.transform.parent.gameObject, "ClassAllButton", classes, "Clear");
            foreach (var robotClass in md.RobotClass.Values)
                Button(robotList.transform.parent.gameObject, "Class" + robotClass.Name + "Button", classes, "Add", robotClass.Id);

            // The manufacturer filter: a row a manufacturer of the master data, whose buttons add its filter
            // to the player's robot filters or take it off, and list the robots again.
            foreach (var manufacturer in md.Manufacturer.Values)
            {
                string name = "Manufacturer" + manufacturer.Name.Replace(" ", "");
                var row = Child(robotList.transform.parent.gameObject, name).AddComponent<ManufacturerModel>();
                row.SetModel(manufacturer);
                var filter = On<ManufacturerFilterController>(row);
                Registry.Wire(Button(row.gameObject, name + "Button", filter, "AddFilter").onClick, robotList, "UpdateList");
                Registry.Wire(Button(row.gameObject, name + "OffButton", filter, "RemoveFilter").onClick, robotList, "UpdateList");
            }
        }

        /// <summary>
        /// RobotDetailScene: the robot opened, its name, level, grade and stats; Back returns to the list.
        /// </summary>
        static void RobotDetail(RobotDetailSceneController detail)
        {
            var robot = Child(detail.gameObject, "Robot", typeof(RectTransform), typeof(Canvas)).AddComponent<GamerRobotModel>();
            Registry.SetField(detail, "_robotViewModel", robot);
            Registry.SetField(detail, "_carouselModel", null);
            TextView<GamerRobotNameView>(robot.gameObject, "Name", robot);
            TextView<GamerRobotLevelView>(robot.gameObject, "Level", robot);
            TextView<GamerRobotGradeView>(robot.gameObject, "Grade", robot);
            TextView<GamerRobotHPView>(robot.gameObject, "HP", robot);
            TextView<GamerRobotAttackView>(robot.gameObject, "Attack", robot);
            TextView<GamerRobotDefenseView>(robot.gameObject, "Defense", robot);
            TextView<GamerRobotAgilityView>(robot.gameObject, "Agility", robot);
            TextView<GamerRobotInitialSkillGaugeView>(robot.gameObject, "SkillGauge", robot);
            TextView<GamerRobotOSView>(robot.gameObject, "Core", robot, "_format", "CORE {0}");
            // Its XP (points and bar), portrait and fitted chip's icon, ranges, and each stat's base value and
            // boost (its grade's, core modules' and chip's) and the next grade's gain.
            TextView<GamerRobotXPView>(robot.gameObject, "XP", robot);
            UIView<GamerRobotXPBarView, Slider>(robot.gameObject, "XPBar", robot);
            UIView<GamerRobotFaceView, Image>(robot.gameObject, "Portrait", robot);
            UIView<GamerRobotAIIconView, Image>(robot.gameObject, "AIIcon", robot);
            TextView<GamerRobotAttackRangeView>(robot.gameObject, "AttackRange", robot);
            TextView<GamerRobotViewRangeView>(robot.gameObject, "ViewRange", robot);
            TextView<GamerRobotCritMultView>(robot.gameObject, "CritMult", robot);
            // the breakdown, which the overview button hides and shows again
            var breakdown = Child(robot.gameObject, "Breakdown", typeof(RectTransform));
            var overview = robot.gameObject.AddComponent<BridaFen.Robocon.Presentation.Scripts.RobotDetailScene.RobotDetailOverviewView>();
            Registry.SetField(overview, "_detailVewList", new System.Collections.Generic.List<GameObject> { breakdown });
            Button(robot.gameObject, "OverviewButton", overview, "OnToggleView");
            TextView<GamerRobotBaseHPView>(breakdown, "BaseHP", robot);
            TextView<GamerRobotBaseAttackView>(breakdown, "BaseAttack", robot);
            TextView<GamerRobotBaseDefenseView>(breakdown, "BaseDefense", robot);
            TextView<GamerRobotBaseAgilityView>(breakdown, "BaseAgility", robot);
            TextView<GamerRobotBaseCritRateView>(breakdown, "BaseCritRate", robot);
            TextView<GamerRobotBaseCritMultView>(breakdown, "BaseCritMult", robot);
            TextView<GamerRobotBaseMobilityView>(breakdown, "BaseMobility", robot);
            TextView<GamerRobotBaseInitialSkillGaugeView>(breakdown, "BaseInitialSkillGauge", robot);
            TextView<GamerRobotBaseAttackRangeView>(breakdown, "BaseAttackRange", robot);
            TextView<GamerRobotHPBoostView>(breakdown, "HPBoost", robot);
            TextView<GamerRobotAttackBoostView>(breakdown, "AttackBoost", robot);
            TextView<GamerRobotDefenseBoostView>(breakdown, "DefenseBoost", robot);
            TextView<GamerRobotAgilityBoostView>(breakdown, "AgilityBoost", robot);
            TextView<GamerRobotCritRateBoostView>(breakdown, "CritRateBoost", robot);
            TextView<GamerRobotCritMultBoostView>(breakdown, "CritMultBoost", robot);
            TextView<GamerRobotMobilityBoostView>(breakdown, "MobilityBoost", robot);
            TextView<GamerRobotInitialSkillGaugeBoostView>(breakdown, "InitialSkillGaugeBoost", robot);
            TextView<GamerRobotAttackRangeBoostView>(breakdown, "AttackRangeBoost", robot);
            // the next grade's gains, or at the top grade a note of it
            var next = Child(breakdown, "NextGrade", typeof(RectTransform));
            var nextGrade = On<GamerRobotNextGradeView>(robot);
            Registry.SetField(nextGrade, "_content", new System.Collections.Generic.List<GameObject> { next });
            Registry.SetField(nextGrade, "_maxGradeContent", new System.Collections.Generic.List<GameObject> { Prefabs.Label(breakdown, "MaxGrade", "MAX GRADE") });
            TextView<GamerRobotNextAttackView>(next, "NextAttack", robot);
            TextView<GamerRobotNextDefenseView>(next, "NextDefense", robot);
            TextView<GamerRobotNextAgilityView>(next, "NextAgility", robot);
            TextView<GamerRobotNextAttackRangeView>(next, "NextAttackRange", robot);
            TextView<GamerRobotNextViewView>(next, "NextViewRange", robot);
            Button(robot.gameObject, "BackButton", detail, "OnBack");
            Button(robot.gameObject, "DetailsButton", On<GamerRobotDetailPopupTriggerController>(robot), "OpenDetailPopup");
            Button(robot.gameObject, "DescriptionButton", On<GamerRobotDescriptionPopupController>(robot), "OpenDescriptionPopup");
            // The upgrades: the grade (its button on while the robot's parts suffice) and the core version
            // (on while the robot is ready for it), each shown again once its cut-in shows; the parts' sources.
            var grade = On<GamerRobotUpgradeGradeController>(robot);
            Registry.SetField(grade, "_event", Event(detail, "Reload"));
            var upgradeGrade = Button(robot.gameObject, "UpgradeGradeButton", grade, "OnUpgradeGradeClicked");
            Switch<GamerRobotUpgradeGradeAvailableView>(upgradeGrade, robot);
            // (gone at the top grade)
            var body = robot.gameObject.AddComponent<RobotBodyModel>();
            Registry.SetField(robot, "_bodyModel", body);
            Registry.SetField(On<RobotBodyMaxGradeViewController>(body), "_enableOnFalse", new[] { upgradeGrade.gameObject });
            // the robot's badges: its grade's upgrade ready, a core module to fit, an XP item to use
            var badges = new[] { BadgeService.Badge.ROBOTMODULEUPGRADE, BadgeService.Badge.ROBOTCOREMODULE, BadgeService.Badge.ROBOTXPBOOST };
            var names = new[] { "GradeBadge", "CoreModuleBadge", "XPBadge" };
            for (int i = 0; i < badges.Length; i++)
            {
                var kind = Child(robot.gameObject, names[i] + "Model").AddComponent<BadgeModel>();
                Registry.SetField(kind, "_badge", badges[i]);
                Registry.SetField(On<GamerRobotBadgeController>(kind, robot), "_enableOnTrue", new[] { Prefabs.Label(kind.gameObject, names[i], "!") });
            }
            var core = On<GamerRobotUpgradeCoreVersionController>(robot, robot.gameObject.AddComponent<GamerModel>());
            Registry.SetField(core, "_event", Event(detail, "Reload"));
            Switch<GamerRobotUpgradeCoreVersionView>(Button(robot.gameObject, "UpgradeCoreButton", core, "OnUpgradeCoreVersionClicked"), robot);
            Button(robot.gameObject, "PartsButton", On<GamerRobotRobotModuleItemController>(robot), "OnPartsClicked");
            Registry.SetField(On<XPBoostListController>(robot.GetComponent<GamerModel>(), robot), "_instantiator", List(robot.gameObject, "XPBoosts", "RobotDetail/XPBoost"));
            // The core-module slots: each opens its module's detail (fitted or crafted there), shown again once
            // it closes; a cue lit while the module is held and fits, one while it can be crafted, one while held but capped.
            var slots = new System.Collections.Generic.List<CoreModuleAssignmentModel>();
            for (int i = 1; i <= 3; i++)
            {
                var slot = Child(robot.gameObject, "CoreSlot" + i).AddComponent<CoreModuleAssignmentModel>();
                slots.Add(slot);
                var open = On<CoreModuleAssignmentDetailController>(slot);
                Registry.SetField(open, "_onPopupClose", Event(detail, "Reload"));
                Button(slot.gameObject, "CoreSlot" + i + "Button", open, "OpenDetailPopup");
                Cue<CoreModuleInstallReadyIndicationView>(slot, "CoreSlot" + i + "Install", "INSTALL");
                Cue<CoreModuleCraftReadyIndicationView>(slot, "CoreSlot" + i + "Craft", "CRAFT");
                Cue<CoreModuleReadyButCappedIndicationView>(slot, "CoreSlot" + i + "Capped", "LEVEL TOO LOW");
            }
            Registry.SetField(robot, "_coreAssignments", slots);
            // The AI chips' popup; once it closes on a chip fitted, the chip's buffs fly over the robot.
            var ai = On<GamerRobotAIEquippedPopupTriggerController>(robot);
            Registry.SetField(ai, "_onPopupClose", Event(detail, "Reload"));
            Button(robot.gameObject, "AIButton", ai, "OpenRobotAIPopup");
            var kicker = robot.gameObject.AddComponent<BridaFen.Robocon.Presentation.Common.Animation.KickerTextController>();
            Registry.SetField(kicker, "_target", Child(robot.gameObject, "Kickers", typeof(RectTransform)).transform);
        }

        /// <summary>A text (its label) that the view of the model lights or hides.</summary>
        static void Cue<TView>(Component model, string name, string label) where TView : MonoBehaviour
        {
            Registry.SetField(On<TView>(model), "_target", Prefabs.Label(model.gameObject, name, label));
        }

        /// <summary>The view of the model that switches the button on or off.</summary>
        internal static void Switch<TView>(Button button, Component model) where TView : MonoBehaviour
        {
            var view = button.gameObject.AddComponent<TView>();
            Registry.SetField(view, "_uiComponent", button);
            Registry.SetField(view, "_model", model);
        }

        /// <summary>A controller beside the first model, on its models (_model, _model2, ...).</summary>
        internal static T On<T>(Component model, params Component[] more) where T : Component
        {
            var controller = model.gameObject.AddComponent<T>();
            Registry.SetField(controller, "_model", model);
            for (int i = 0; i < more.Length; i++)
                Registry.SetField(controller, "_model" + (i + 2), more[i]);
            return controller;
        }

        /// <summary>
        /// PilotDetailScene: the pilot opened (the carousel hands it on), its name, grade, boosts, combo, portrait,
        /// cutout and race, and its dossiers toward the next grade; Back returns to the list.
        /// </summary>
        static void PilotDetail(PilotDetailSceneController detail)
        {
            var carousel = Child(detail.gameObject, "Pilot", typeof(RectTransform), typeof(Canvas)).AddComponent<GamerPilotCarouselModel>();
            Registry.SetField(detail, "_carouselModel", carousel);
            var pilot = carousel.gameObject.AddComponent<GamerPilotModel>();
            Registry.SetField(carousel, "_gamerPilotModel", pilot);
            var master = Pilot(pilot);
            TextView<PilotNameView>(pilot.gameObject, "Name", master);
            TextView<PilotGradeView>(pilot.gameObject, "Grade", master);
            Button(pilot.gameObject, "BackButton", detail, "OnBack");
            Button(pilot.gameObject, "DetailsButton", On<GamerPilotShowDetailsPopupController>(pilot), "OnShowPilotDetailsPopup");
            Button(pilot.gameObject, "DescriptionButton", On<PilotShowDescriptionPopupController>(master), "OnShowPilotDescription");
            // its boosts (a panel shown once the pilot is set), combo, images, and the dossiers held, needed and paid for the next grade
            var boosts = Child(pilot.gameObject, "Boosts", typeof(RectTransform));
            Registry.SetField(On<GamerPilotComponentsView>(pilot), "panels", new[] { boosts });
            TextView<PilotHpBoostView>(boosts, "HPBoost", master);
            TextView<PilotAttackBoostView>(boosts, "AttackBoost", master);
            TextView<PilotDefenseBoostView>(boosts, "DefenseBoost", master);
            TextView<PilotAgilityBoostView>(boosts, "AgilityBoost", master);
            TextView<PilotComboDescriptionView>(pilot.gameObject, "Combo", master);
            Loaded<PilotPortraitView>(pilot.gameObject, "Portrait", master);
            Loaded<PilotCutoutView>(pilot.gameObject, "Cutout", master);
            Loaded<PilotRaceView>(pilot.gameObject, "Race", master);
            TextView<GamerPilotRepPtView>(pilot.gameObject, "Dossiers", pilot);
            UIView<GamerPilotRepPtProgressView, Slider>(pilot.gameObject, "DossiersBar", pilot);
            TextView<PilotUpgradeModuleCountView>(pilot.gameObject, "DossiersNeeded", master);
            TextView<PilotUpgradeCostView>(pilot.gameObject, "UpgradeCost", master);
            // The grade's upgrade (its button on while the pilot's dossiers suffice), shown again once done.
            var grade = On<GamerPilotUpgradeGradeController>(pilot);
            Registry.SetField(grade, "_onUpgrade", Event(detail, "Reload"));
            var upgradeGrade = Button(pilot.gameObject, "UpgradeGradeButton", grade, "OnUpgradeClicked");
            Switch<GamerPilotUpgradeGradeAvailableView>(upgradeGrade, pilot);
            Badge<GamerPilotBadgeController>(upgradeGrade.gameObject, "PilotUpgradeBadge", BadgeService.Badge.PILOTUPGRADE, pilot);
            // The first skill: its description, its detail popup and its upgrade (shown again once done;
            // shown while the skill is unlocked, else its lock, and on while it can be upgraded);
            // the player's skill points, the time to the next, and the refill of them.
            var skill = PilotSkill(pilot);
            var upgrade = On<GamerPilotSkillUpgradeController>(skill, pilot);
            Registry.SetField(upgrade, "_onSuccess", Event(detail, "Reload"));
            var upgradeButton = Button(pilot.gameObject, "SkillUpgradeButton", upgrade, "OnUpgradeClicked");
            Badge<GamerPilotBadgeController>(upgradeButton.gameObject, "PilotSkillsBadge", BadgeService.Badge.PILOTSKILLS, pilot); // a skill to upgrade, points to spare
            Registry.SetField(On<GamerPilotSkillUpgradableController>(skill), "_interactableOnTrue", new Selectable[] { upgradeButton });
            var unlocked = On<GamerPilotSkillUnlockedController>(skill);
            Registry.SetField(unlocked, "_enableOnTrue", new[] { upgradeButton.gameObject });
            Registry.SetField(unlocked, "_enableOnFalse", new[] { Prefabs.Label(pilot.gameObject, "SkillLocked", "LOCKED") });
            UIView<GamerPilotSkillLockedIconView, Image>(pilot.gameObject, "SkillIcon", skill);
            Button(pilot.gameObject, "SkillDetailButton", On<GamerPilotSkillDetailsController>(skill, pilot), "OnDetailsClicked");
            var gamer = pilot.gameObject.AddComponent<GamerModel>();
            TextView<GamerStatsSkillPointsView>(pilot.gameObject, "SkillPoints", gamer, "_format", "{0} SP");
            var stats = pilot.gameObject.AddComponent<GamerStatsModel>();
            Registry.SetField(gamer, "_stats", stats);
            TextView<GamerStatsNextSkillPointsETAView>(pilot.gameObject, "NextSkillPoint", stats, "_format", "{0:00}:{1:00}:{2:00}");
            // the refill: on while the points are under their top and the day's refills last (short of
            // its cost, its popup offers the bank), a note once they are spent
            var cost = pilot.gameObject.AddComponent<CostPatternModel>();
            Registry.SetField(On<BridaFen.Robocon.App.PopupControllers.SkillPointsCostPattern>(gamer), "_costModel", cost);
            var refill = Button(pilot.gameObject, "RefillButton", On<GamerStatsSkillPointsRefillController>(gamer), "OnRefillClicked");
            var state = On<GamerStatsRefillSkillPointButtonController>(gamer, cost);
            Registry.SetField(state, "_target", refill);
            Registry.SetField(state, "_checkAffordable", false);
            var capped = On<GamerStatsSkillPointsRefillCappedController>(gamer, cost);
            var spent = Prefabs.Label(pilot.gameObject, "RefillsSpent", "NO REFILLS LEFT TODAY");
            foreach (var limit in new[] { "_onLimitReached", "_onUnderLimit" })
            {
                var unityEvent = new UnityEngine.Events.UnityEvent();
                Registry.Wire(unityEvent, spent, "SetActive", limit == "_onLimitReached");
                Registry.SetField(capped, limit, unityEvent);
            }
        }

        /// <summary>An image under the parent that the view of the model loads from the asset bundles.</summary>
        internal static T Loaded<T>(GameObject parent, string name, Component model) where T : MonoBehaviour
        {
            var loader = Child(parent, name, typeof(RectTransform), typeof(Image)).AddComponent<AssetBundleAutomaticLoader>();
            Registry.SetField(loader, "_target", loader.GetComponent<Image>());
            var view = loader.gameObject.AddComponent<T>();
            Registry.SetField(view, "_loader", loader);
            Registry.SetField(view, "_model", model);
            return view;
        }

        /// <summary>The gamer pilot's first skill model, with its description and the pilot's phrase on it.</summary>
        internal static GamerPilotSkillModel PilotSkill(GamerPilotModel pilot)
        {
            var skill = Child(pilot.gameObject, "Skill1").AddComponent<GamerPilotSkillModel>();
            Registry.SetField(pilot, "_skillModels", new[] { skill });
            var master = skill.gameObject.AddComponent<PilotSkillModel>();
            Registry.SetField(skill, "_skillModel", master);
            var description = TextView<PilotSkillDescriptionView>(pilot.gameObject, "SkillDescription", master);
            TextView<PilotSkillPilotPhraseView>(pilot.gameObject, "SkillPhrase", master);
            // the skill's master row, whose description shows only while the pilot has a skill
            var row = skill.gameObject.AddComponent<SkillModel>();
            Registry.SetField(master, "_skillModel", row);
            Registry.SetField(On<SkillEnableView>(row), "_target", description.gameObject);
            return skill;
        }

        /// <summary>A section of the collection: its tab selects it, and its panel shows while it is selected.</summary>
        static SectionModel Section(GameObject parent, string name)
        {
            var section = Child(parent, name + "Section").AddComponent<SectionModel>();
            Button(section.gameObject, name + "Tab", section, "Select");
            var panel = Child(parent, name + "Panel", typeof(RectTransform));
            panel.SetActive(false);
            var view = section.gameObject.AddComponent<SectionView>();
            Registry.SetField(view, "_model", section);
            Registry.SetField(view, "_mainPanel", panel);
            return section;
        }

        /// <summary>A button that sorts the list by name, and turns the order around when tapped again (its option).</summary>
        static TOption SortButton<TController, TOption>(Component list, string name) where TController : Component where TOption : Component
        {
            var button = Child(list.transform.parent.gameObject, name, typeof(RectTransform), typeof(Image), typeof(Button));
            var option = button.AddComponent<TOption>();
            var controller = button.AddComponent<TController>();
            Registry.SetField(controller, "_model", option);
            Registry.SetField(controller, "_sortModel", list.GetComponent(typeof(GamerRobotSortModel)) ?? list.GetComponent(typeof(GamerPilotSortModel)));
            Registry.Wire(button.GetComponent<Button>().onClick, controller, "Select");
            return option;
        }

        /// <summary>
        /// EditDeckScene: the formation canvas shows the deck's five slots (a robot and its pilot by name), each
        /// slot's button opens the loadout canvas on it; there the robot and pilot lists put a robot, then a
        /// pilot, in the loadout, which Accept writes into the slot and Cancel drops.
        /// </summary>
        static void EditDeck(EditDeckSceneController editDeck)
        {
            var root = editDeck.gameObject;
            var formation = Child(root, "Formation", typeof(RectTransform), typeof(Canvas));
            var loadout = Child(root, "Loadout", typeof(RectTransform), typeof(Canvas));
            Registry.SetField(editDeck, "_canvases", new[] { formation.GetComponent<Canvas>(), loadout.GetComponent<Canvas>() });
            Registry.SetField(editDeck, "_canvasEnabled", new[] { true, false });

            // The deck above the formation: a slot's robot or pilot dragged (under the formation while it moves)
            // finds its slot in it. The scene's camera places a drag.
            var deck = formation.AddComponent<DeckModel>();
            Registry.SetField(editDeck, "_deck", deck);
            Child(root, "Camera", typeof(Camera));
            var slots = Child(formation, "Slots").AddComponent<FormationDeckView>();
            Registry.SetField(slots, "_model", deck);
            for (int i = 1; i <= 5; i++)
            {
                var robot = Child(slots.gameObject, "Robot" + i).AddComponent<GamerRobotModel>();
                Registry.SetField(robot, "_bodyModel", robot.gameObject.AddComponent<RobotBodyModel>());
                TextView<GamerRobotNameView>(robot.gameObject, "Robot" + i + "Name", robot);
                // The slot's robot, and its pilot in its seat, each dragged onto another slot's swaps them: the robot
                // and the seat take a drop (the view sets the drop handlers' slots).
                Registry.SetField(robot.gameObject.AddComponent<RobotDropHandler>(), "_robotBodyModel", null);
                var seat = Child(robot.gameObject, "PilotSeat" + i);
                Registry.SetField(seat.AddComponent<PilotDropHandler>(), "_pilotModel", null);
                var pilot = Child(seat, "Pilot" + i).AddComponent<GamerPilotModel>();
                TextView<PilotNameView>(pilot.gameObject, "Pilot" + i + "Name", Pilot(pilot));
                var dragRobot = robot.gameObject.AddComponent<RobotDragHandler>();
                Registry.SetField(dragRobot, "_pilot", pilot.transform);
                Registry.SetField(dragRobot, "_dragParent", formation.transform);
                Registry.SetField(pilot.gameObject.AddComponent<PilotDragHandler>(), "_dragParent", formation.transform);
                Registry.SetField(slots, "_robot" + i, robot);
                Registry.SetField(slots, "_pilot" + i, pilot);
                // The slot's robot and pilot together: health, mobility, range and skill gauge.
                var stats = Child(slots.gameObject, "Stats" + i).AddComponent<FilteredStatsModel>();
                Registry.SetField(slots, "_stats" + i, stats);
                TextView<FilteredStatsRobotPilotHPView>(stats.gameObject, "Slot" + i + "HP", stats);
                TextView<FilteredStatsRobotPilotMobilityView>(stats.gameObject, "Slot" + i + "Mobility", stats);
                TextView<FilteredStatsRobotPilotRangeView>(stats.gameObject, "Slot" + i + "Range", stats);
                TextView<FilteredStatsRobotPilotSkillGaugeView>(stats.gameObject, "Slot" + i + "SkillGauge", stats);
                Registry.SetField(slots, "_position" + i, Child(slots.gameObject, "Position" + i, typeof(RectTransform), typeof(Text)).GetComponent<Text>());
                // The slot, its robot and its pilot open the same loadout (the view wires them).
                var button = Child(slots.gameObject, "Slot" + i + "Button", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
                foreach (var field in new[] { "_button", "_robotButton", "_pilotButton" })
                    Registry.SetField(slots, field + i, button);
            }

            // The squad's totals: attack, health and strength.
            TextView<AttackDeckView>(formation, "DeckAttack", deck);
            TextView<HPDeckView>(formation, "DeckHP", deck);
            TextView<TotalStrengthDeckView>(formation, "DeckStrength", deck);

            var loadoutRobot = Child(loadout, "LoadoutRobot").AddComponent<GamerRobotModel>();
            TextView<GamerRobotNameView>(loadoutRobot.gameObject, "LoadoutRobotName", loadoutRobot);
            var loadoutPilot = Child(loadout, "LoadoutPilot").AddComponent<CompletePilotModel>();
            TextView<CompletePilotNameView>(loadoutPilot.gameObject, "LoadoutPilotName", loadoutPilot);
            // the loadout pilot's portrait, cutout, first skill (shown where it has one) and that skill's phrase
            Loaded<CompletePilotPortraitView>(loadoutPilot.gameObject, "LoadoutPilotPortrait", loadoutPilot);
            Loaded<CompletePilotCutoutView>(loadoutPilot.gameObject, "LoadoutPilotCutout", loadoutPilot);
            var loadoutSkill = Child(loadoutPilot.gameObject, "LoadoutPilotSkill").AddComponent<GamerPilotSkillModel>();
            var loadoutSkillMaster = loadoutSkill.gameObject.AddComponent<PilotSkillModel>();
            Registry.SetField(loadoutSkill, "_skillModel", loadoutSkillMaster);
            Registry.SetField(loadoutPilot, "_skillModels", new[] { loadoutSkill });
            Registry.SetField(On<CompletePilotSkillsView>(loadoutPilot), "_skillViews", new[] { loadoutSkill.gameObject });
            Registry.SetField(TextView<CompletePilotSkillPhraseView>(loadoutSkill.gameObject, "LoadoutPilotPhrase", loadoutPilot), "_model2", loadoutSkillMaster);
            Registry.SetField(editDeck, "_loadoutRobot", loadoutRobot);
            Registry.SetField(editDeck, "_loadoutPilot", loadoutPilot);
            var limit = Child(root, "DeckLimit").AddComponent<DeckLimitModel>();
            Registry.SetField(editDeck, "_deckLimitModel", limit);
            // the stage's limit on the squad's robots, and its warning, shown only where no robot held fits it
            var deckLimit = TextView<DeckLimitNoRobotsView>(loadout, "DeckLimit", limit, "_format", "{0}");
            Registry.SetField(deckLimit, "_noRobots", Prefabs.Label(loadout, "NoEligibleRobots", "NO ELIGIBLE ROBOTS"));
            var robots = List<GamerRobotListController, GamerRobotSortModel>(loadout, "RobotList", "EditDeck/RobotItem");
            Registry.SetField(robots, "_deckLimitModel", limit);
            Registry.SetField(editDeck, "_robotList", robots);
            Registry.SetField(editDeck, "_pilotList", List<GamerPilotListController, GamerPilotSortModel>(loadout, "PilotList", "EditDeck/PilotItem"));
            Button(loadout, "AcceptButton", editDeck, "OnAcceptConfigure");
            Button(loadout, "CancelButton", editDeck, "OnCancelConfigure");
            // The squad's battle (a story or survival battle, or an arena battle for one energy) and auto deck.
            var battle = Child(formation, "BattleButtons", typeof(RectTransform), typeof(CanvasGroup));
            Registry.SetField(editDeck, "_normalBattleButtons", battle.GetComponent<CanvasGroup>());
            Button(battle, "BattleButton", editDeck, "OnBattle", 0);
            var arena = Child(formation, "ArenaBattleButtons", typeof(RectTransform), typeof(CanvasGroup));
            Registry.SetField(editDeck, "_arenaBattleButtons", arena.GetComponent<CanvasGroup>());
            Button(arena, "ArenaBattleButton", editDeck, "OnBattle", 1);
            Button(formation, "AutoButton", editDeck, "SetAutoDeck");
        }

        /// <summary>The pilot model under a gamer pilot model (the gamer pilot passes its master pilot on to it).</summary>
        internal static PilotModel Pilot(Component gamerPilot)
        {
            var pilot = gamerPilot.gameObject.AddComponent<PilotModel>();
            Registry.SetField(gamerPilot, "_pilotModel", pilot);
            return pilot;
        }

        /// <summary>
        /// A list under the parent, sorted by name (its filters blank: they pass every item), whose items
        /// the loader makes from the resource. The list is inactive until the loader has loaded the item
        /// prefab: its enabling builds the items.
        /// </summary>
        internal static T List<T, TSort>(GameObject parent, string name, string resource) where T : MonoBehaviour where TSort : Component
        {
            var list = Child(parent, name, typeof(RectTransform));
            list.SetActive(false);
            var loader = Prefabs.Rows(parent, resource, name + "Content");
            Registry.SetField(loader, "_loadOnAwake", true);
            loader.Subscribe((Object prefab) => list.SetActive(true));
            var controller = list.AddComponent<T>();
            Registry.SetField(controller, "_loader", loader);
            var sort = list.AddComponent<TSort>();
            Registry.SetField(sort, "_primaryIsAscending", true);
            Registry.SetField(controller, "_sortModel", sort);
            return controller;
        }
    }
}
