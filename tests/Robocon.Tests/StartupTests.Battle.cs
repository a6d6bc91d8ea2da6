using System.Collections.Generic;
using System.Linq;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>The battle's scenes: the debug battle that the start loads in place of scene 0.</summary>
    public partial class StartupTests
    {
        [Fact]
        public void DebugBattle_OnTheDevelopmentServer_FillsItsRobotsFromMasterData_AndRunsToItsEnd()
        {
            StartServer(false);
            var errors = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) errors.Add(text); };
            Application.logMessageReceived += log;
            SceneManager.LoadScene("DebugBattle");
            bool pressed = false;
            int turns, confirmed;
            BattleSceneController battle;
            try
            {
                // the developer presses Run once the robots are filled; the player confirms the board's action each turn
                battle = PlayBattle(() => (pressed = pressed || Host.Scenes.PressRun()) && BattleService.instance.CurrentState == BattleState.Finished
                    && SceneSystemController.instance.Model.GetAsList().Count == 0, out turns, out confirmed);
            }
            finally
            {
                Application.logMessageReceived -= log;
            }

            // the runner found the Development server in the URL config
            Assert.Empty(errors);
            var runner = Object.FindObjectOfType<DebugBattleRunner>();
            var robots = runner.battle.playerTeam.robots.Concat(runner.battle.enemyTeam.robots);
            // Longshot has no grade 3: the runner takes its first
            Assert.Equal(new[] { "Striker II", "Longshot", "Drone", "Drone" }, robots.Select(r => r.Name));
            Assert.Equal(new[] { GameServer.MasterDataFactory.PilotId(1, 2), GameServer.MasterDataFactory.PilotId(2, 1) }, runner.battle.playerTeam.robots.Select(r => r.pilotLoadInfo.pilotId));
            // the player's team won, and the runner cleared the scenes
            Assert.All(battle.Battle.Waves.Single().teams[1].Participants, enemy => Assert.True(enemy.IsDead));
            Assert.Equal(new[] { "Battle" }, _scenes);
        }

        [Fact]
        public void DebugBattle_ARangedRobotWhoseProjectileIsNotLoaded_StillEndsItsTurns_AndTheWaveEndsAtItsTimeLimit()
        {
            StartServer(false);
            SceneManager.LoadScene("DebugBattle");
            // the developer names a projectile for Longshot that the bundles lack, as a failed download leaves it, and a wave of 20 s
            DebugBattleRunner runner = null;
            Assert.True(RunUntil(() => (runner = Object.FindObjectOfType<DebugBattleRunner>()) != null && !runner.battle.playerTeam.robots[1].robotLoadInfo.needsLoad, 20));
            runner.battle.playerTeam.robots[1].rangedProjectilePrefab = "unloaded";
            runner.battle.waveTimeLimit = 20;
            BattleSceneController battle = null;
            Assert.True(RunUntil(Host.Scenes.PressRun, 20), "Run was not pressed");
            Assert.True(RunUntil(() => (battle = Object.FindObjectOfType<BattleSceneController>()) != null && battle.Battle != null, 20), "no battle");
            var turns = new List<string>();
            battle.Battle.TurnController.TurnActionExecutionBegan += (turn, action) => turns.Add(turn.Participant.Stats.Name + " " + (action == null ? "-" : action.Type.ToString()));

            // confirming each turn, Longshot's shot ends its turn: the next turn comes
            int taps;
            Assert.True(RunConfirming(() => turns.IndexOf("Longshot Attack") >= 0 && turns.Count > turns.IndexOf("Longshot Attack") + 1, 60, out taps),
                "no turn after Longshot's shot: " + string.Join(", ", turns));
            // then left unconfirmed, the wave runs out of its time
            var wave = battle.Battle.Waves.Single();
            Assert.True(RunUntil(() => wave.Result != WaveResultType.None, 30), "the wave did not end");
            Assert.Equal(WaveResultType.Timeout, wave.Result);
            Assert.Equal(20f, wave.TimeElapsed, 1);
        }

        [Fact]
        public void EngineComponents_RunOnThePlayerLoop_InTheDebugLevel_TheBattlesCameraAndEnvironment_AndTheRobotModel()
        {
            StartServer(false);
            SceneManager.LoadScene("DebugBattle");
            Assert.True(RunUntil(() => DebugBattleRunner.ready, 20), "the runner is not ready");

            // the art test level: the hex grid viewer's material, the fire test's bullet flying to the strike point, the fly-through
            var level = GameObject.Find("TestLevel");
            Assert.NotNull(level.GetComponent<HexGridViewer>().hexMaterial);
            GameObject.Find("FireButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            var bullet = GameObject.Find("TestProjectile(Clone)");
            RunUntil(() => bullet.transform.position.z > 0, 1);
            Assert.InRange(bullet.transform.position.z, 0.1f, 19.9f);
            Assert.True(RunUntil(() => bullet == null, 2), "the bullet did not reach the strike point");
            Assert.True(GameObject.Find("TestCamera").transform.position.z > 0);

            // the battle: its camera renders depth; the plains' lightmap is active and one rock shows; a robot's treads scroll as it moves
            Assert.True(RunUntil(Host.Scenes.PressRun, 20), "Run was not pressed");
            Assert.True(RunUntil(() => GameObject.Find("Plains_env") != null, 20), "no environment");
            Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
            Assert.NotNull(Camera.main.GetComponent<CameraShake>());
            Assert.Single(LightmapSettings.lightmaps);
            Assert.Single(Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name.StartsWith("Rock") && r.enabled));
            Assert.True(RunUntil(() => Object.FindObjectsOfType<TreadScroll>().Any(t => t.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x != 0), 30),
                "no tread scrolled");
            // the Beetle's idle state picks the next idle blend at a loop's end
            Assert.True(RunUntil(() => Object.FindObjectsOfType<TreadPan>().Any(t => t.GetComponent<Animator>().parameters.Any(p => p.name == "IdleChooseAnim")), 5), "no idle blend picked");
            // the camera rig eases the field of view to the phase's and glides to the acting robot; confirming the player's turns, the
            // camera shakes on a hit and comes back to rest
            var camera = Camera.main;
            var rig = camera.GetComponentInParent<UserControlCamera>();
            Assert.True(RunUntil(() => camera.fieldOfView == 40 && rig.transform.position != Vector3.zero, 10), "the rig did not frame the turn");
            var battle = Object.FindObjectOfType<BattleSceneController>();
            var robots = battle.Battle.Waves.Single().teams.SelectMany(team => team.Participants);
            var rest = camera.transform.rotation;
            int taps;
            Assert.True(RunConfirming(() => !camera.transform.rotation.Equals(rest), 30, out taps), "the camera did not shake");
            Assert.Contains(robots, robot => robot.RemainingHealthPercentage < 1);
            // the hit's number floats over the robot that took it
            Assert.True(RunUntil(() => Object.FindObjectsOfType<DamageTextVFX>().Any(t => int.TryParse(t.GetComponent<UnityEngine.UI.Text>().text, out int n) && n > 0), 5), "no damage text");
            Assert.True(RunUntil(() => camera.transform.rotation.Equals(rest), 2), "the camera did not come back to rest");
            // the Beetle's wheels pan as its gait runs (a robot moving to attack)
            Assert.True(RunConfirming(() => Object.FindObjectsOfType<MeshRenderer>().Any(r => r.name == "Beetle_Wheel_R_D" && r.material.GetTextureOffset("_MainTex").y != 0), 30, out taps),
                "no wheel panned");
        }
    }
}
