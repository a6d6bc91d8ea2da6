// The start: the Resources prefabs of the robots and pilots (list items, detail and upgrade popups), as the
// engine stand-in's registry builds them. Only what their jobs' flows read and tap.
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
            Label<GamerRobotNameView>(item, "Name", robot);
            return robot;
        }

        /// <summary>A pilot list item's model, which the list sets; its name shows.</summary>
        static GamerPilotModel GamerPilot(GameObject item)
        {
            var pilot = item.AddComponent<GamerPilotModel>();
            Label<PilotNameView>(item, "Name", Pilot(pilot));
            return pilot;
        }
    }
}
