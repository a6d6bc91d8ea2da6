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
                Registry.SetField(item, "_model", Robot(item.gameObject));
                Registry.SetField(item, "_model2", item.gameObject.AddComponent<GamerRobotListModel>());
                return item.gameObject;
            });
            Registry.AddResource("Collection/PilotItem", () =>
            {
                var item = Item<GamerPilotEditButtonController>("PilotItem", "OnEditClicked");
                Registry.SetField(item, "_model", GamerPilot(item.gameObject));
                Registry.SetField(item, "_model2", item.gameObject.AddComponent<GamerPilotListModel>());
                return item.gameObject;
            });
            RegisterRobotPopups();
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
            Registry.AddResource("Popups/GradePartsPopup", () =>
            {
                var popup = Popup<GradePopupController>("GradePartsPopup");
                Registry.SetField(popup, "_model", popup.gameObject.AddComponent<RobotBodyModel>());
                return Closed(popup, "CloseButton");
            });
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
