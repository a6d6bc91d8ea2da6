/*
 * A test harness that starts a battle from an inspector-configured DebugBattle. Start registers
 * startup callbacks: one sets ready once master data loads, one selects the Development server
 * after LCD and URL config, and one logs in at pre-login if no user is active. Once ready, each
 * Update does one of two things. If runNow is set, it clears the flag and runs the battle.
 * Otherwise it fills in any robot or pilot flagged needsLoad, using master data or the player's
 * Gamer model. RunBattle turns the configured robots into two teams in a single wave and passes
 * them to BattleService.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.ATB;
using Newtonsoft.Json;

namespace BridaFen.Robocon.App.Battle
{
	/// <summary>
	/// Editor-driven test runner: fills robots and pilots whose load info asks for it every frame,
	/// and starts a battle once master data is ready and runNow is set.
	/// </summary>
	public class DebugBattleRunner : MonoBehaviour
	{
		/// <summary>
		/// Configuration that is read and written by Update; while it is null the runner does
		/// nothing.
		/// </summary>
		public DebugBattle battle;
		/// <summary>
		/// Static so it is shared by all runners; false until the MasterData startup stage reports
		/// ready, and Update does nothing before then.
		/// </summary>
		public static bool ready;

		/// <summary>
		/// Looks up the battlefield by battlefieldId and optionally parses a grid from the JSON
		/// text asset. Player robots become team 0 with pilots, and enemy robots become team 1
		/// without pilots.
		/// </summary>
		private void RunBattle(DebugBattle battle)
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var bf = masterData.Battlefield[battle.battlefieldId];
			GridDefinition grid = null;
			if (battle.grid != null)
			{
				grid = JsonConvert.DeserializeObject<GridDefinition>(battle.grid.text);
			}
			// -1 means no override: with override -1 the battlefield's Environment is used, and
			// with override 3 the value 3 is used.
			var environment = battle.environmentOverride == -1 ? bf.Environment : battle.environmentOverride;

			var participants = new System.Collections.Generic.List<IBattleParticipant>();
			for (int i = 0; i < battle.playerTeam.robots.Count; i++)
			{
				var robot = battle.playerTeam.robots[i];
				var gr = new GamerPilot();
				gr.PilotId = robot.pilotLoadInfo.pilotId;
				// Keyed by the skill id as a string, so two debug pilot skills with the same id
				// make Dictionary.Add throw.
				var skills = new System.Collections.Generic.Dictionary<string, GamerPilotSkill>();
				foreach (var skill in robot.debugPilotSkills)
				{
					var s = new GamerPilotSkill();
					s.SkillId = skill.skillId;
					s.Level = skill.skillLevel;
					skills.Add(skill.skillId.ToString(), s);
				}
				gr.Skills = skills;
				// The team index 0 and slot i match the Team(0, ...) built below; the pilot id
				// comes from pilotLoadInfo, which UpdateRobot fills in.
				participants.Add(new RobotParticipant(0, i, robot, new CompletePilot(gr), 0));
			}
			var playerTeam = new Team(0, participants);

			var enemyParticipants = new System.Collections.Generic.List<IBattleParticipant>();
			for (int i = 0; i < battle.enemyTeam.robots.Count; i++)
			{
				var robot = battle.enemyTeam.robots[i];
				// Enemy participants get no pilot.
				enemyParticipants.Add(new RobotParticipant(1, i, robot, null, 0));
			}
			var enemyTeam = new Team(1, enemyParticipants);

			var waves = new[] { new BattleWave(1, 1, new[] {playerTeam, enemyTeam}, battle.battlefieldId, false, null, 0, 0, battle.waveTimeLimit) };
			// Both the result callback and the second callback clear the scene system via Restart;
			// the configured seed is passed last.
			BattleService.instance.StartBattle("Debug", true, environment, bf.Id, grid, playerTeam, waves, result =>
			{
				Restart();
			}, () =>
			{
				Restart();
			}, battle.seed);
		}

		private void Restart()
		{
			SingletonUnit<SceneSystemController>.instance.Clear();
		}

		void Start()
		{
			// The field is static, so it is reset here; Update then waits for this runner's own
			// MasterData callback.
			ready = false;
			StartupService.instance.WhenReady(StartupState.MasterData, ()=>
			{
				ready = true;
			});
			StartupService.instance.WhenReady(StartupState.LCD | StartupState.URLConfig, () =>
			{
				var urlConfig = UrlConfigService.instance;
				// The server environment is fixed to the "Development" entry, and ServerSelected
				// is reported only after it is initialised.
				AppConfig.InitializeServerEnvironment(urlConfig.ConfigForEnvironment("Development").url);
				StartupService.instance.ServerSelected();
			});
			StartupService.instance.WhenReady(StartupState.PreLogin, () =>
			{
				if (!StartupService.instance.LoginService.HasActiveUser)
				{
					StartupService.instance.LoginService.Login();
				}
			});
			// Keeps the runner and its static state alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Each half runs only while its needsLoad flag is set and clears it afterwards, so a load
		/// happens once per request rather than every frame.
		/// </summary>
		private static void UpdateRobot(DebugRobot robot)
		{
			if (robot.robotLoadInfo.needsLoad)
			{
				var rr = robot.robotLoadInfo;
				switch (robot.robotLoadInfo.source)
				{
					case RobotLoadInfo.RobotLoadSource.PlayerRobots:
						var familyId = rr.playerRobotFamilyId;
						var smodels = SuperNovaModelManager.Instance;
						var gamer = smodels.Get<Gamer>();
						// The player's robot bodies are indexed by family id.
						var robotBody = gamer.RobotBodys[familyId];
						robot.Copy(new GamerRobotStats(robotBody));
						break;
					case RobotLoadInfo.RobotLoadSource.WaveEnemies:
						var wallEnemy = SuperNovaModelManager.Instance.Get<MasterData>().WaveEnemy[rr.waveEnemyId];
						robot.Copy(new EnemyRobotStats(wallEnemy));
						break;
					case RobotLoadInfo.RobotLoadSource.RobotMasterData:
						var robots = SuperNovaModelManager.Instance.Get<MasterData>().GetRobotsByFamily(rr.robotFamilyId);
						//Default
						var r = robots[0];
						foreach (var other in robots)
						{
							if (other.Grade == rr.grade)
							{
								r = other;
								break;
							}
						}

						var rs = new RobotStats(r);
						rs.SetSimulatedLevel(rr.level);
						var boosts = rs.CoreModuleBoost();
						// For core version N, assignments with CoreVer 1 through N-1 are added on
						// top of the base boost. For example, coreVersion 3 adds every CoreVer 1
						// and CoreVer 2 assignment.
						if (rr.coreVersion > 1)
						{
							var md = SuperNovaModelManager.Instance.Get<MasterData>();
							var assignments = md.GetCoreModuleAssignmentList(rr.robotFamilyId);
							for (var i = 1; i < rr.coreVersion; i++)
							{
								foreach (var assignment in assignments)
								{
									if (assignment.CoreVer == i)
									{
										boosts.AddStats(assignment.CoreModuleModel);
									}
								}
							}
						}
						rs.SetSimulatedBoosts(boosts);
						robot.Copy(rs);
						// Skill slots 0–4 are checked; skills whose ReqCoreVer does not exceed
						// coreVersion are added at level 1 to the existing list.
						for (int s = 0; s < 5; s++)
						{
							var robotSkill = r.GetSkill(s);
							if (robotSkill != null && robotSkill.ReqCoreVer <= rr.coreVersion)
							{
								var debugRobotSkill = new DebugRobotSkill();
								debugRobotSkill.Copy(new RobotSkillModel(robotSkill, 1));
								robot.debugRobotSkills.Add(debugRobotSkill);
							}
						}
						break;
					default:
						break;
				}
				// Cleared even for an unhandled source, so that source is not retried.
				robot.robotLoadInfo.needsLoad = false;
			}
			if (robot.pilotLoadInfo.needsLoad)
			{
				var pl = robot.pilotLoadInfo;
				var pilots = SuperNovaModelManager.Instance.Get<MasterData>().GetPilotsByFamily(pl.pilotFamilyId);
				//Default
				var pilot = pilots[0];
				foreach (var other in pilots)
				{
					if (other.Grade == pl.grade)
					{
						pilot = other;
						break;
					}
				}

				// Stored so that RunBattle can build the GamerPilot from it.
				robot.pilotLoadInfo.pilotId = pilot.Id;

				// Rebuilt from scratch: slots 0–4 whose ReqGrade does not exceed the chosen grade,
				// each at level 1.
				robot.debugPilotSkills.Clear();
				for (int s = 0; s < 5; s++)
				{
					var pilotSkill = pilot.GetSkill(s);
					if (pilotSkill != null && pilotSkill.ReqGrade <= pl.grade)
					{
						var dp = new DebugPilotSkill();
						dp.Copy(new PilotSkillModel(pilotSkill, 1));
						robot.debugPilotSkills.Add(dp);
					}
				}
				robot.pilotLoadInfo.needsLoad = false;
			}
		}

		void Update()
		{
			if (ready && battle != null)
			{
				if (battle.runNow)
				{
					// Cleared before running, so one setting starts exactly one battle; robots are
					// not refreshed in that frame.
					battle.runNow = false;
					RunBattle(battle);
				}
				else
				{
					foreach (var robot in battle.playerTeam.robots)
					{
						UpdateRobot(robot);
					}

					foreach (var robot in battle.enemyTeam.robots)
					{
						UpdateRobot(robot);
					}
				}
			}
		}
	}
}
