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
using BridaFen.Robocon.Presentation;
using BridaFen.Common.ObjectPool.Sync;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterBattle()
        {
            SceneWith<BattleSceneController>("Battle", Battle);
            Registry.AddResource("Battle/RobotHud", RobotHud);
            // A turn to come on the HUD's turn order: its robot's name and icon; a tap picks that robot.
            Registry.AddResource("Battle/TurnBarThumbnail", () =>
            {
                var thumbnail = new GameObject("TurnBarThumbnail", typeof(RectTransform)).AddComponent<BattleParticipantTurnBarThumbnail>();
                var participant = thumbnail.gameObject.AddComponent<BattleParticipantModel>();
                Registry.SetField(thumbnail, "_battleParticipantModel", participant);
                Registry.SetField(thumbnail, "_participantBodyModel", thumbnail.gameObject.AddComponent<RobotBodyModel>());
                Registry.SetField(thumbnail, "_participantPilotModel", thumbnail.gameObject.AddComponent<PilotModel>());
                Registry.SetField(thumbnail, "_rectTransform", thumbnail.GetComponent<RectTransform>());
                var icon = Button(thumbnail.gameObject, "ThumbnailButton", thumbnail, "OnIconClick");
                Registry.SetField(thumbnail, "_iconButton", icon);
                Registry.SetField(thumbnail, "_iconOverlay", icon.GetComponent<Image>());
                UIView<BattleParticipantNameView, Text>(thumbnail.gameObject, "TurnOrderName", participant);
                return thumbnail.gameObject;
            });
            // A skill effect active on a robot (its robot's HUD lists them).
            Registry.AddResource("Battle/SkillEffect", () => new GameObject("SkillEffect", typeof(RectTransform), typeof(BattleSkillEffectModel), typeof(SkillEffectModel)));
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
            // third argument): the scene and popup systems, the start-up service, the event system, and the runner with
            // its battle. The runner picks the "Development" server, fills each robot from master data
            // (the player's from the robots' and pilots' rows, the enemies' from the wave enemies'),
            // and runs the battle once the start presses Run (PressRun).
            Registry.AddScene("DebugBattle", () =>
            {
                var startup = new GameObject("Startup");
                startup.AddComponent<SystemInitializer>();
                startup.AddComponent<StartupController>();
                // The input guard's event system, which the battle's HUD takes taps through.
                startup.AddComponent<BridaFen.Robocon.App.Common.EventSystem.EventSystemProvider>();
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

            // The HUD (under the scene model, which the focus toggles find above them), shown while a wave
            // is fought: the player's turn takes an action button a type that the turn offers, Confirm
            // plays the chosen action, Auto hands the player's robots to their AI; a tap on the board
            // (a SingleTap on it, handing the touch to Board3DView.OnTap) picks a cell or a target.
            var hud = Child(model.gameObject, "Hud", typeof(RectTransform), typeof(CanvasGroup));
            Registry.SetField(battle, "_battleHUDCanvasGroup", hud.GetComponent<CanvasGroup>());
            Registry.SetField(battle, "_uiRoot", hud.transform);
            var controller = hud.AddComponent<BoardHudController>();
            var board3D = loader.gameObject.AddComponent<Board3DView>();
            Registry.SetField(board3D, "_model", board);
            Registry.SetField(board3D, "_hudController", controller);
            var tapped = new TapEvent();
            Registry.Wire(tapped, board3D, "OnTap");
            Registry.SetField(loader.gameObject.AddComponent<SingleTap>(), "_onTapWithData", tapped);
            var current = Child(hud, "Current").AddComponent<BoardHudCurrentParticipantView>();
            Registry.SetField(current, "_model", board);
            var acting = ParticipantPanel(current, "Acting", "currentParticipantModel", "currentParticipantBodyModel", board);
            var target = Child(hud, "Target").AddComponent<BoardHudTargetParticipantView>();
            Registry.SetField(target, "_model", board);
            Registry.SetField(target, "_robotDetailsPanel", acting);
            var targeted = ParticipantPanel(target, "Target", "targetParticipantModel", "targetParticipantBodyModel", board);
            Registry.SetField(target, "_targetDetailsPanel", targeted);
            var hitRate = UIView<BattleParticipantHitRateView, Text>(targeted, "TargetHitRate", board);
            Registry.SetField(hitRate, "_validTargetGO", hitRate.gameObject);
            Registry.SetField(hitRate, "_unavailableTargetGO", Child(targeted, "NoHit"));
            var affinity = targeted.AddComponent<BattleAffinityMatchupHelper>();
            Registry.SetField(affinity, "_model", board);
            Registry.SetField(affinity, "_robotParticipantModel", targeted.GetComponent<BattleParticipantModel>());
            var controls = Child(target.gameObject, "Controls", typeof(RectTransform));
            Registry.SetField(target, "_controlDetailsPanel", controls);
            foreach (var type in new[] { TurnActionType.Attack, TurnActionType.Wait, TurnActionType.NormalSkill, TurnActionType.SuperSkill })
            {
                var button = Child(controls, type + "Button", typeof(RectTransform), typeof(Image), typeof(Button));
                var action = type == TurnActionType.Attack || type == TurnActionType.Wait ? button.AddComponent<BoardHudActionView>() : button.AddComponent<BoardHudSkillActionView>();
                Registry.SetField(action, "_model", board);
                Registry.SetField(action, "actionButtonType", type);
                Registry.SetField(action, "actionButton", button.GetComponent<Button>());
                Registry.SetField(action, "actionButtonImage", button.GetComponent<Image>());
                Registry.Wire(button.GetComponent<Button>().onClick, controller, "Select", action);
            }
            var confirm = Button(controls, "ConfirmButton", controller, "Confirm");
            var confirmView = confirm.gameObject.AddComponent<BoardHudConfirmView>();
            Registry.SetField(confirmView, "_model", board);
            Registry.SetField(confirmView, "actionButton", confirm);
            Registry.SetField(confirmView, "actionButtonImage", confirm.GetComponent<Image>());
            var auto = Button(hud, "AutoButton", controller, "Auto");
            var autoView = auto.gameObject.AddComponent<BoardHudAutoView>();
            Registry.Wire(auto.onClick, autoView, "OnClick");
            Registry.SetField(autoView, "_model", board);
            Registry.SetField(autoView, "autoButton", auto);
            Registry.SetField(autoView, "actionButtonImage", auto.GetComponent<Image>());
            // The team panels: the player's and the enemy's robot in play (acting or targeted).
            var teams = hud.AddComponent<BoardHudTeamParticipantView>();
            Registry.SetField(teams, "_model", board);
            Registry.SetField(teams, "playerParticipantModel", ParticipantTexts(Child(hud, "PlayerRobot"), "Player", board));
            Registry.SetField(teams, "enemyParticipantModel", ParticipantTexts(Child(hud, "EnemyRobot"), "Enemy", board));
            // Each team's health in all (a bar, and the health the selected action would leave).
            foreach (var side in new[] { BattleTeamHealthMeter.TeamType.Player, BattleTeamHealthMeter.TeamType.Enemy })
            {
                var meter = Child(hud, side + "TeamHealth", typeof(RectTransform)).AddComponent<BattleTeamHealthMeter>();
                Registry.SetField(meter, "_model", board);
                Registry.SetField(meter, "TeamID", side);
            }
            // The turn order: a thumbnail a turn to come (its robot's name), whose tap picks that robot.
            var bar = Child(hud, "TurnOrder", typeof(RectTransform)).AddComponent<BoardHudTurnOrderBarView>();
            Registry.SetField(bar, "_model", board);
            var thumbnails = Pooled(bar.gameObject, "Battle/TurnBarThumbnail", Child(bar.gameObject, "Content", typeof(RectTransform)));
            Registry.SetField(bar, "_loader", thumbnails);
            Registry.SetField(bar, "_oPool", thumbnails.GetComponentInChildren<GameObjectSyncPool>());
            Registry.SetField(bar, "_entryPoint", bar.transform);
            // Each robot's own HUD (from the teams' spawns) and the wave's transition ("WAVE 1/2") and texts.
            var robotHuds = Child(hud, "RobotHuds", typeof(RectTransform)).transform;
            var robotHud = Resources.Load<GameObject>("Battle/RobotHud");
            foreach (var spawn in loader.GetComponentsInChildren<TeamSpawn>())
            {
                Registry.SetField(spawn, "_hudRoot", robotHuds);
                Registry.SetField(spawn, "_hudPrefab", robotHud);
            }
            foreach (var side in new[] { "_player", "_opponent" })
            {
                Registry.SetField(battle, side + "Robot2DHudRoot", robotHuds);
                Registry.SetField(battle, side + "RobotHudPrefab", robotHud);
            }
            var wave = Child(root, "WaveTransition", typeof(RectTransform), typeof(CanvasGroup)).AddComponent<WaveTransition>();
            Registry.SetField(wave, "_canvasGroup", wave.GetComponent<CanvasGroup>());
            Registry.SetField(wave, "_waveText", Child(wave.gameObject, "Wave", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            wave.gameObject.SetActive(false);
            Registry.SetField(battle, "_waveTransition", wave);
            Registry.SetField(battle, "_waveText", Child(hud, "WaveText", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
        }

        /// <summary>
        /// A robot's own HUD, which its team's spawn binds to it and hides once it falls: its name, level,
        /// health (bar and percent, the damage's shadow, the health the selected action would leave), skill
        /// gauge, turn gauge, team colour, affinity to the acting robot, the skill effects on it, and the
        /// button that focuses the camera on it.
        /// </summary>
        static GameObject RobotHud()
        {
            var hud = new GameObject("RobotHud", typeof(RectTransform));
            var participant = hud.AddComponent<BattleParticipantModel>();
            var view = hud.AddComponent<BattleParticipantHud>();
            Registry.SetField(view, "_participantReference", participant);
            Registry.SetField(view, "_participantBodyReference", hud.AddComponent<RobotBodyModel>());
            UIView<BattleParticipantNameView, Text>(hud, "RobotName", participant);
            UIView<BattleParticipantLevelView, Text>(hud, "RobotLevel", participant);
            UIView<BattleParticipantRemainingHealthPercentView, Text>(hud, "RobotHP", participant);
            var bar = UIView<BattleParticipantRemainingHealthBarView, Slider>(hud, "HPBar", participant);
            var damage = hud.AddComponent<BattleParticipantHPDamageView>();
            Registry.SetField(damage, "_hpSlider", bar.GetComponent<Slider>());
            Registry.SetField(damage, "_hpShadow", Child(hud, "HPShadow", typeof(RectTransform), typeof(Image)).GetComponent<Image>());
            Registry.SetField(damage, "_animationController", null);
            var meter = Child(hud, "HealthMeter", typeof(RectTransform)).AddComponent<BattleParticipantHealthMeter>();
            Registry.SetField(meter, "_model", participant);
            Registry.SetField(meter, "_model2", null);
            UIView<BattleParticipantSkillGaugeBarView, Slider>(hud, "SkillGaugeBar", participant);
            UIView<BattleParticipantTurnMeter, Slider>(hud, "TurnMeter", participant);
            UIView<BattleParticipantTeamColorView, Image>(hud, "TeamColor", participant);
            Registry.SetField(UIView<BattleParticipantColorView, Image>(hud, "Frame", participant), "_playerColor", Color.cyan);
            UIView<BattleParticipantHPSaturationView, Image>(hud, "Portrait", participant);
            var dead = hud.AddComponent<BattleParticipantSkillDeadPanelView>();
            Registry.SetField(dead, "_model", participant);
            Registry.SetField(dead, "_aliveView", new[] { Child(hud, "Alive") });
            Registry.SetField(dead, "_deadView", new[] { Child(hud, "Dead") });
            var affinity = hud.AddComponent<BattleAffinityMatchupHelper>();
            Registry.SetField(affinity, "_model", null);
            Registry.SetField(affinity, "_robotParticipantModel", participant);
            Registry.SetField(affinity, "_positiveAffinity", Child(hud, "StrongAgainst"));
            Registry.SetField(affinity, "_negativeAffinity", Child(hud, "WeakAgainst"));
            Registry.SetField(Child(hud, "Reticle", typeof(Animator)).AddComponent<BattleParticipantFocusedReticle>(), "_model", participant);
            var effects = Child(hud, "SkillEffects", typeof(RectTransform)).AddComponent<BattleParticipantActiveSkillEffectsController>();
            Registry.SetField(effects, "_model", participant);
            Registry.SetField(effects, "_loader", Pooled(effects.gameObject, "Battle/SkillEffect", effects.gameObject));
            var focus = UIView<BattleParticipantCameraFocusToggle, Button>(hud, "FocusButton", participant);
            Registry.Wire(focus.GetComponent<Button>().onClick, focus, "ToggleFocus");
            Registry.SetField(focus, "_section", hud.AddComponent<SectionModel>());
            return hud;
        }

        /// <summary>
        /// A robot's panel on the HUD (its name, level, health with the selected action's change, and skill
        /// gauge), the models of which the view's fields name.
        /// </summary>
        static GameObject ParticipantPanel(MonoBehaviour view, string name, string participantField, string bodyField, BoardModel board)
        {
            var panel = Child(view.gameObject, name + "Robot", typeof(RectTransform));
            Registry.SetField(view, participantField, ParticipantTexts(panel, name, board));
            Registry.SetField(view, bodyField, panel.AddComponent<RobotBodyModel>());
            UIView<BattleParticipantSkillGaugePointsView, Text>(panel, name + "SkillGauge", panel.GetComponent<BattleParticipantModel>());
            UIView<BattleParticipantSkillGaugeBarView, Slider>(panel, name + "SkillGaugeBar", panel.GetComponent<BattleParticipantModel>());
            return panel;
        }

        /// <summary>A robot's name, level and health (with the change the selected action would make).</summary>
        static BattleParticipantModel ParticipantTexts(GameObject panel, string name, BoardModel board)
        {
            var participant = panel.AddComponent<BattleParticipantModel>();
            UIView<BattleParticipantNameView, Text>(panel, name + "Name", participant);
            UIView<BattleParticipantLevelView, Text>(panel, name + "Level", participant);
            Registry.SetField(UIView<BattleParticipantHealthChangeView, Text>(panel, name + "HP", participant), "_model2", board);
            return participant;
        }

        /// <summary>A provider on the owner that hands out, into the content, clones of the resource from a pool of its own.</summary>
        static PrefabInstanceProvider Pooled(GameObject owner, string resource, GameObject content)
        {
            var pool = Child(owner, "Pool").AddComponent<GameObjectSyncPool>();
            Registry.SetField(pool, "prefab", Resources.Load<GameObject>(resource));
            var provider = owner.AddComponent<PrefabInstanceProvider>();
            Registry.SetField(provider, "_pool", pool);
            Registry.SetField(provider, "_targetContent", content);
            return provider;
        }

        /// <summary>A view under the parent on the UI component that it draws (a Text, a Slider, an Image), of the model.</summary>
        internal static T UIView<T, TUI>(GameObject parent, string name, Component model) where T : MonoBehaviour where TUI : Component
        {
            var view = Child(parent, name, typeof(RectTransform), typeof(TUI)).AddComponent<T>();
            Registry.SetField(view, "_uiComponent", view.GetComponent<TUI>());
            Registry.SetField(view, "_model", model);
            return view;
        }
    }
}
