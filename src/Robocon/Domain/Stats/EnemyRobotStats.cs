/*
 * Builds stats for a wave enemy from its master robot data plus the wave's skill levels, body
 * level and OS version. Wave skills are appended after the base robot skills, and the core module
 * boost sums the family's core module assignments for every core version below the OS version.
 */
using System.Collections.Generic;
using System.Linq;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Stats
{
    public class EnemyRobotStats : RobotStats
    {
        protected WaveEnemy enemyRobot;

        public EnemyRobotStats(WaveEnemy enemyRobot) : base(enemyRobot.Master)
        {
            this.enemyRobot = enemyRobot;

            if (enemyRobot.SkillLevels != null)
            {
                _skills = new RobotSkillModel[enemyRobot.SkillLevels.Count];
                // Levels are matched to skills by position: level i goes with the robot's skill i
                // + 1, so levels [3, 5] give skill 1 at level 3 and skill 2 at level 5.
                for (int i = 0; i < _skills.Length; ++i)
                {
                    ThriftMasterData.RobotSkill skill = robot.GetSkill (i + 1);
                    _skills[i] = new RobotSkillModel(skill, enemyRobot.SkillLevels[i]);
                }
            }
            else
            {
                // An empty array keeps the Concat in RobotSkills from receiving null.
                _skills = new RobotSkillModel[0];
            }
        }
        RobotSkillModel[] _skills;
        public override IEnumerable<RobotSkillModel> RobotSkills {
            get {
                return base.RobotSkills.Concat (_skills);
            }
        }

        public override StatsBoost CoreModuleBoost ()
        {
            StatsBoost coreModuleBoost = new StatsBoost ();
            if (enemyRobot.OsVer > 1)
            {
                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
                List<CoreModuleAssignment> coreModuleAssignmentList = masterData.GetCoreModuleAssignmentList (robot.FamilyId);

                // OsVer 3 adds every assignment with CoreVer 1, then every one with CoreVer 2;
                // CoreVer 3 is left out.
                for (int i = 1; i < enemyRobot.OsVer; ++i) {
                    foreach(CoreModuleAssignment cma in coreModuleAssignmentList) {
                        if (cma.CoreVer == i) {
                            coreModuleBoost.AddStats (cma.CoreModuleModel);
                        }
                    }
                }
            }
            return coreModuleBoost;
        }

        public override int Level
        {
            get
            {
                return enemyRobot.RobotBodyLevel;
            }
        }
    }
}
