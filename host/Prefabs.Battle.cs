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
            // The robot model that every robot of the server's bundles is, the Beetle: a root with its Animator
            // (whose controller's idle picks its next blend at each loop's end) and its body, the first child,
            // whose treads scroll their texture as the robot moves; its wheels pan (TreadPan) as the animator's
            // gait runs.
            Registry.AddResource("Bundles/robot", () =>
            {
                var robot = new GameObject("Robot", typeof(Animator), typeof(TreadPan));
                var idle = new AnimatorControllerState { name = "Idle", length = 1.1f, behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<Robot_AC_IdleRandomizer>() } };
                robot.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "OC_Beetle", states = new[] { idle } };
                var body = Child(robot, "Body");
                var treads = Child(body, "Treads", typeof(MeshRenderer), typeof(TreadScroll));
                treads.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Tread" };
                foreach (var wheel in new[] { "Beetle_Wheel_L_D", "Beetle_Wheel_R_D" })
                    Child(body, wheel, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = wheel };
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

        /// <summary>The Battle scene's effects: what its controller's inspector holds for them.</summary>
        internal static void BattleFX(BridaFen.Robocon.App.SceneController.BattleSceneController battle)
        {
        }
    }
}
