using System.Collections.Generic;
using System.Linq;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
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
    }
}
