// The start: the battle's prefabs, as the engine stand-in's registry builds them.
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Presentation.Battle;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterBattle()
        {
            // The robot model that every robot of the server's bundles is: a root with its Animator
            // and its body, the first child, whose treads scroll their texture as the robot moves.
            Registry.AddResource("Bundles/robot", () =>
            {
                var robot = new GameObject("Robot", typeof(Animator));
                var body = Child(robot, "Body");
                var treads = Child(body, "Treads", typeof(MeshRenderer), typeof(TreadScroll));
                treads.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Tread" };
                return robot;
            });
            // The robots' attack impact preset (the server's bundle names it): its hit shakes the battle's camera.
            Registry.AddResource("Bundles/fxpresets~fx_impact/fx_impact", () =>
            {
                var hit = ScriptableObject.CreateInstance<FXAsset>();
                hit.name = "fx_impact_apply";
                hit.cameraFXs = new[] { new FXAsset.CameraFXEntry { prefab = new GameObject("ShakeCamera", typeof(ShakeCameraFX)) } };
                var preset = ScriptableObject.CreateInstance<SkillEffectFXPreset>();
                preset.name = "fx_impact";
                preset.applyFX = hit;
                return preset;
            });
            // The debug battle's fire test: the projectile's mesh.
            Registry.AddResource("Battle/TestProjectile", () => new GameObject("TestProjectile", typeof(MeshRenderer)));
        }
    }
}
