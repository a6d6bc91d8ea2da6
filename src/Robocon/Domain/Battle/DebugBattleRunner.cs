/*
 * Runs a battle set up in the Unity Inspector. Start waits for the startup service to report that
 * debug data is loaded, then sets the static ready flag. After that, each Update does one of two
 * things: it starts the battle once when runNow is set, or it fills in any robot whose load info
 * asks for it. RunBattle turns the two debug teams into participants, builds a single timed wave
 * and hands it to the battle service. Both battle callbacks clear the scene system controller, and
 * the runner survives scene loads.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Services;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
	public class DebugBattleRunner : MonoBehaviour
	{
		public DebugBattle battle;

		/// <summary>
		/// Static, so every runner shares it; Start resets it to false, and only the startup
		/// callback sets it true.
		/// </summary>
		public static bool ready;

		void RunBattle(DebugBattle battle)
		{
			var masterDataMgr = ModelManager.Instance.Get<global::ThriftMasterData.MasterData> ();

			var playerParticipants = new List<BattleParticipant>();
			// Participant indexes follow list order from 0 within each team; the fourth argument
			// is true for the player side and false for the enemy side.
			for (var i = 0; i < battle.playerTeam.robots.Count; i++)
			{
				var robot = battle.playerTeam.robots[i];
                var AIChip = masterDataMgr.AIChip[robot.AIChipId];
                playerParticipants.Add(new BattleParticipant(i, robot, AIChip, true, null));
			}
			// Team ids are fixed: 0 for the player team, 1 for the enemy team.
			var playerTeam = new Team(0, playerParticipants);

			var enemyParticipants = new List<BattleParticipant>();
			for (var i = 0; i < battle.enemyTeam.robots.Count; i++)
			{
				var robot = battle.enemyTeam.robots[i];
                var AIChip = masterDataMgr.AIChip[robot.AIChipId];
                enemyParticipants.Add(new BattleParticipant(i, robot, AIChip, false, null));
			}
			var enemyTeam = new Team(1, enemyParticipants);

			var battlefield = masterDataMgr.Battlefield[battle.battlefieldId];

			// A single wave holds both teams and is limited by the battle's waveTimeLimit, which
			// is 90 unless changed in the Inspector.
			var wave = new BattleWave(1, 1, new Team[]{ playerTeam, enemyTeam }, battle.battlefieldId, false,
                null, 0, 0, battle.waveTimeLimit);
			var waves = new BattleWave[]{ wave };

			// Both callbacks call Restart, so the scene stack is cleared however the battle
			// service reports back.
			Singleton<BattleService>.instance.StartBattle ("Debug", battlefield.Environment, playerTeam, waves, delegate (BattleResult result) {
				Restart ();
			}, delegate {
				Restart();
			}, 0);
		}

		void Restart()
		{
			SingletonUnit<SceneSystemController>.instance.Clear();
		}

		void Start()
		{
			ready = false;
			Singleton<StartupService>.instance.WhenReady(StartupState.DebugDataLoaded,
				delegate ()
				{
					ready = true;
				});
			// Keeps the runner and its configured battle alive across the scene changes the battle
			// makes.
			DontDestroyOnLoad(gameObject);
		}

		static void UpdateRobot(DebugRobot robot)
		{
			// needsLoad is a one-shot request that is cleared at the end, so each time the flag is
			// set the robot loads once.
			if (robot.robotLoadInfo.needsLoad)
			{
				var info = robot.robotLoadInfo;

				switch (robot.robotLoadInfo.source)
				{
				case RobotLoadInfo.RobotLoadSource.PlayerRobots:
					{
						var familyId = info.playerRobotFamilyId;
						var s = familyId.ToString();
						var mdm = ModelManager.Instance;
						var gamer = mdm.Get<Gamer>();
						var r = gamer.RobotBodys[s];
						robot.Copy(new GamerRobotStats(r), r.MasterAI.Id);
					}
					break;
				case RobotLoadInfo.RobotLoadSource.WaveEnemies:
					{
						var r = info.waveEnemyId;
						var mdm = ModelManager.Instance;
						var wem = mdm.Get<global::ThriftMasterData.MasterData>().WaveEnemy;
						var e = wem[r];
						robot.Copy(new EnemyRobotStats(e), e.MasterAI.Id);
					}
					break;
				case RobotLoadInfo.RobotLoadSource.RobotMasterData:
					{
						// default to lowest grade
						var mdm = ModelManager.Instance;
						var rm = mdm.Get<global::ThriftMasterData.MasterData>();
						var gradeList = rm.GetRobotsByFamily(info.robotFamilyId);
						// The first entry is the fallback when no grade matches; an empty family
						// list makes this index throw.
						var r = gradeList[0];
						foreach (var g in gradeList)
						{
							// use specified grade if found
							if (g.Grade == info.grade)
							{
								r = g;
								break;
							}
						}

						var stats = new RobotStats(r);
						stats.SetSimulatedLevel(info.level);

						var boost = stats.CoreModuleBoost();

						// Core version 1 adds nothing. For example, coreVersion 3 adds the module
						// stats of every assignment with CoreVer 1 or 2 on top of the level boost.
						if (info.coreVersion > 1)
						{
							var mds = ModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
							var assignments = mds.GetCoreModuleAssignmentList(info.robotFamilyId);
							for (int v = 1; v < info.coreVersion; v++) // sum of all previous core versions
							{
								foreach (var a in assignments)
								{
									if (a.CoreVer == v)
									{
										boost.AddStats(a.CoreModuleModel);
									}
								}
							}
						}

						stats.SetSimulatedBoosts(boost);

						// Passing AI chip id 0 keeps the robot's AIChipId as set in the Inspector.
						robot.Copy(stats, 0);

						// Checks skill slots 0 to 4. A skill is added at level 1 only if its
						// required core version is at most the chosen one, and it goes after the
						// skills Copy already added.
						for (int i = 0; i < 5; ++i)
						{
							var skill = r.GetSkill(i);
							if (skill != null && skill.ReqCoreVer <= info.coreVersion)
							{
								var s = new DebugSkill();
								s.Copy(new global::BridaFen.Robocon.Domain.Battle.Skills.SkillModel(skill, 1));
								robot.skills.Add(s);
							}
						}
					}
					break;
				}

				robot.robotLoadInfo.needsLoad = false;
			}
		}

		void Update()
		{
			// Nothing happens until debug data is loaded and a battle is assigned. runNow is
			// cleared before the battle runs, so it starts only once.
			if (ready && battle != null)
			{
				if (battle.runNow)
				{
					battle.runNow = false;

					RunBattle(battle);
				}
				else
				{
					foreach (var p in battle.playerTeam.robots)
					{
						UpdateRobot(p);
					}
					foreach (var e in battle.enemyTeam.robots)
					{
						UpdateRobot(e);
					}
				}
			}
		}
	}
}
