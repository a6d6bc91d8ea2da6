// The start: the play modes' Resources prefabs and popups (the story map, raids, the battle's
// pause and results, survival, the arena and its leaderboard), as the engine stand-in's registry
// builds them.
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterPlayModes()
        {
            // The story map of the first world (a prefab in its asset bundle): a UI root holding the
            // map's controller and its difficulties' panels; the normal one holds a button for each
            // of the world's stages (its model reads the stage's progress, its view forwards the tap
            // to the map).
            Registry.AddResource("Bundles/worlds~1/Map", () =>
            {
                var map = new GameObject("Map", typeof(RectTransform));
                var controller = map.AddComponent<Map>();
                var normal = Child(map, "NormalPanel", typeof(RectTransform));
                Registry.SetField(controller, "_normal", normal);
                Registry.SetField(controller, "_hard", Child(map, "HardPanel", typeof(RectTransform)));
                Registry.SetField(controller, "_hell", Child(map, "HellPanel", typeof(RectTransform)));
                for (int stage = 1; stage <= 6; stage++)
                {
                    var button = Child(normal, "Stage" + stage + "Button", typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
                    var model = button.AddComponent<StageButtonModel>();
                    Registry.SetField(model, "_stageId", stage);
                    var view = button.AddComponent<StageButtonView>();
                    Registry.SetField(view, "_model", model);
                    Registry.SetField(view, "_StageButton", button);
                    Registry.SetField(view, "_starPanel", null);
                }
                return map;
            });
        }
    }
}
