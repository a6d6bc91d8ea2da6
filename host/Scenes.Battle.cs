// The start: the battle's scenes (the Battle scene, the environment scene its bundle names, and the
// debug battle's scene), as the engine stand-in's registry builds them.
using System.Collections.Generic;
using System.Linq;
using BridaFen.MVP;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.Battle.ATB;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterBattle()
        {
            SceneWith<BattleSceneController>("Battle", Battle);
            // The plains: its light and baked lightmap (which the proxy adds to the active ones), one
            // of its two rocks shown at random, and the welding robot arm with its spark.
            Registry.AddScene("Plains_env", () =>
            {
                var env = new GameObject("Plains_env").AddComponent<BridaFen.Robocon.App.Environment>().gameObject;
                Child(env, "Light", typeof(Light), typeof(Lightflicker));
                var lightmap = env.AddComponent<LightmapProxy>();
                lightmap.content = new Texture2D(1, 1);
                lightmap.mapIndex = 0;
                lightmap.sceneRootGameObject = env;
                var rocks = Child(env, "Rocks").AddComponent<RandomChoose>();
                rocks.ItemList = new[] { Child(rocks.gameObject, "Rock1", typeof(MeshRenderer)), Child(rocks.gameObject, "Rock2", typeof(MeshRenderer)) };
                var arm = Child(env, "RobotArm").AddComponent<IndustrialRobotArmWeld>();
                arm.VFX_Spark = Child(arm.gameObject, "Spark", typeof(ParticleSystem));
            });
            // The debug battle, a scene of its own that the start loads in place of scene 0 (Program's
            // third argument): the scene and popup systems, the start-up service, and the runner with
            // its battle. The runner picks the "Development" server, fills each robot from master data
            // (the player's from the robots' and pilots' rows, the enemies' from the wave enemies'),
            // and runs the battle once the start presses Run (PressRun).
            Registry.AddScene("DebugBattle", () =>
            {
                var startup = new GameObject("Startup");
                startup.AddComponent<SystemInitializer>();
                startup.AddComponent<StartupController>();
                // The art test level: the character level, the fire test (its button fires a bullet
                // from the gun to the strike point), the hex grid's viewer and the camera's fly-through.
                var level = new GameObject("TestLevel");
                level.AddComponent<CharacterDebugLevel>();
                var fire = level.AddComponent<VFX_Fire_Test_Cycle>();
                fire.Gun = Child(level, "Gun").transform;
                fire.Strike = Child(level, "Strike").transform;
                fire.Strike.position = new Vector3(0, 0, 20);
                fire.ProjectileMesh = Resources.Load<GameObject>("Battle/TestProjectile");
                foreach (var effect in new[] { "MuzzleFlashVFX", "ProjectileTrail", "ImpactVFX", "AffectedVFX", "AffectedVFX_DOT" })
                    Registry.SetField(fire, effect, null);
                Button(level, "FireButton", fire, "FireBullet");
                var grid = level.AddComponent<HexGridViewer>();
                grid.isHexShaped = true;
                grid.radius = 3;
                var moves = level.AddComponent<CameraMoves>();
                moves.CameraForMove = Child(level, "TestCamera", typeof(Camera)).GetComponent<Camera>();
                moves.CameraPositions = new List<Transform> { fire.Gun, fire.Strike };
                moves.AnimCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
                moves.CameraMoveDuration = 5;

                var runner = new GameObject("DebugBattleRunner").AddComponent<DebugBattleRunner>();
                runner.battle = new DebugBattle
                {
                    battlefieldId = 1,
                    environmentOverride = -1,
                    // Striker II with Aya II; a grade that Longshot lacks gets its first grade.
                    playerTeam = new DebugTeam { robots = new List<DebugRobot> { MasterDataRobot(1, 2, 5, 1, 2), MasterDataRobot(2, 3, 5, 2, 1) } },
                    // Two of stage 1's drones.
                    enemyTeam = new DebugTeam { robots = new List<DebugRobot> { WaveEnemy(111), WaveEnemy(112) } },
                };
            });
        }

        /// <summary>A debug robot that the runner fills from master data: a robot family's grade at a level, and a pilot family's grade.</summary>
        static DebugRobot MasterDataRobot(int family, int grade, int level, int pilotFamily, int pilotGrade)
        {
            var robot = DebugRobot(new RobotLoadInfo { source = RobotLoadInfo.RobotLoadSource.RobotMasterData, robotFamilyId = family, grade = grade, level = level, coreVersion = 1, needsLoad = true });
            robot.pilotLoadInfo = new PilotLoadInfo { pilotFamilyId = pilotFamily, grade = pilotGrade, needsLoad = true };
            return robot;
        }

        static DebugRobot WaveEnemy(long id)
        {
            return DebugRobot(new RobotLoadInfo { source = RobotLoadInfo.RobotLoadSource.WaveEnemies, waveEnemyId = id, needsLoad = true });
        }

        /// <summary>A debug robot as the inspector serializes it (its lists empty, its pilot none).</summary>
        static DebugRobot DebugRobot(RobotLoadInfo load)
        {
            return new DebugRobot { robotLoadInfo = load, pilotLoadInfo = new PilotLoadInfo(), debugRobotSkills = new List<DebugRobotSkill>(), debugPilotSkills = new List<DebugPilotSkill>() };
        }

        /// <summary>
        /// The editor's Run button of the debug battle's runner, which the start presses (as the
        /// developer does) once the game has loaded its asset bundles and the runner has filled its
        /// robots; true when pressed.
        /// </summary>
        public static bool PressRun()
        {
            var runner = Object.FindObjectOfType<DebugBattleRunner>();
            if (runner == null || !DebugBattleRunner.ready || runner.battle.runNow) return false;
            if (!AssetBundleManager.IsInstantiated() || !AssetBundleManager.instance.Initialized) return false;
            var robots = runner.battle.playerTeam.robots.Concat(runner.battle.enemyTeam.robots);
            if (robots.Any(r => r.robotLoadInfo.needsLoad || r.pilotLoadInfo.needsLoad)) return false;
            runner.battle.runNow = true;
            return true;
        }

        /// <summary>
        /// The battle: its board (a BoardLoader with the board model, a grid root, a team spawn per
        /// team, the enemy's played by its AI, and the cell, highlight, path guide and action icon
        /// prefabs), the projectile, hex icon and effect factories sharing one FXFactory, and the
        /// scene model. The HUD, wave transition and cut-in are blanks. The environment is the scene
        /// that its bundle names.
        /// </summary>
        static void Battle(BattleSceneController battle)
        {
            var root = battle.gameObject;
            var fx = Child(root, "FX").AddComponent<FXFactory>();
            var presets = Child(root, "FXPresets").AddComponent<FXPresetRepository>();
            Registry.SetField(presets, "_fxFactory", fx);
            var projectiles = Child(root, "Projectiles").AddComponent<ProjectileFactory>();
            Registry.SetField(projectiles, "_fxFactory", fx);
            Registry.SetField(battle, "_fxFactory", fx);
            Registry.SetField(battle, "_fxPresetRepo", presets);
            Registry.SetField(battle, "_projectileFactory", projectiles);
            Prefabs.BattleFX(battle);
            var model = Child(root, "BattleSceneModel").AddComponent<BattleSceneModel>();
            Registry.SetField(battle, "_battleSceneModel", model);

            var loader = Child(root, "Board").AddComponent<BoardLoader>();
            var board = Child(loader.gameObject, "BoardModel").AddComponent<BoardModel>();
            Registry.SetField(board, "_cellSize", 2f);
            Registry.SetField(loader, "_board", board);
            Registry.SetField(loader, "_gridRoot", Child(loader.gameObject, "Grid").transform);
            Registry.SetField(loader, "_teamSpawns", new[] { Vector3.forward, -Vector3.forward }.Select((direction, team) =>
            {
                var spawn = Child(loader.gameObject, "TeamSpawn" + team).AddComponent<TeamSpawn>();
                Registry.SetField(spawn, "_board", board);
                Registry.SetField(spawn, "_spawnDirection", direction);
                Registry.SetField(spawn, "_isAIOn", team != 0);
                return spawn;
            }).ToArray());
            foreach (var prefab in new[] { "_defaultCellPrefab", "_highlightCellPrefab", "_highlightTargetCellPrefab", "_innerHexagonCellPrefab", "_pathGuidePrefab3D", "_boardActionIconsPrefab" })
                Registry.SetField(loader, prefab, Resources.Load<GameObject>("Battle/" + prefab.Substring(1)));
            Registry.SetField(battle, "_board", loader);
            // The camera rig (UserControlCamera) that frames each phase and follows the acting robot, and
            // its main camera, the effects' world camera: a camera effect shakes it (CameraShake), and it
            // renders a depth texture.
            var rig = Child(root, "CameraRig", typeof(UserControlCamera));
            Registry.SetField(rig.GetComponent<UserControlCamera>(), "_model", model);
            Child(rig, "MainCamera", typeof(Camera), typeof(CameraShake), typeof(TurnOnDepthTexture)).tag = "MainCamera";
            // The battle tutorial's conditions find the running battle's teams through it.
            root.AddComponent<BridaFen.Robocon.Domain.Tutorial.BattleModel>();
            Button(root, "PauseButton", battle, "Pause");
        }
    }
}
