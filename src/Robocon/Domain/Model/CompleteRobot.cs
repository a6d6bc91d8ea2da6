using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// A robot as it stands in a team: a copy of the gamer's robot (or one built from a wave
    /// enemy) with its team, deck slot, pilot and any saved battle status.
    /// </summary>
    public class CompleteRobot : GamerRobot
    {
        private readonly WaveEnemy _enemy;
        private RobotStats _stats;
        private FilteredStats _filteredStats;

        public CompleteRobot(GamerRobot robot, int teamId, int slot, CompletePilot pilot, RobotInfo status = null)
        {
            robot.Clone(this);
            TeamId = teamId;
            Slot = slot;
            Pilot = pilot;
            Status = status;
        }

        /// <summary>
        /// An enemy of a stage wave: on the enemy team, without pilot or status, at the wave's
        /// level, core version and skill levels.
        /// </summary>
        public CompleteRobot(WaveEnemy enemy)
        {
            _enemy = enemy;
            TeamId = 1;
            RobotBodyId = enemy.Master.Id;
            OSVer = enemy.OsVer;
            Xp = RobotLevel.GetXpForLevel(enemy.RobotBodyLevel);
            CoreModuleIds = new int[0];
            Skills = new Dictionary<int, GamerRobotSkill>();
            if (enemy.SkillLevels != null)
            {
                // Skill number i + 1 takes its level from SkillLevels[i], as in EnemyRobotStats.
                for (int i = 0; i < enemy.SkillLevels.Count; i++)
                {
                    RobotSkill skill = enemy.Master.GetSkill(i + 1);
                    if (skill != null)
                    {
                        Skills[i + 1] = new GamerRobotSkill { SkillId = skill.Id, Level = enemy.SkillLevels[i], Slot = i + 1 };
                    }
                }
            }
        }

        public int TeamId { get; private set; }

        public int Slot { get; private set; }

        public CompletePilot Pilot { get; private set; }

        /// <summary>
        /// HP and skill gauge kept from earlier fights, as in survival; null when there is none.
        /// </summary>
        public RobotInfo Status { get; private set; }

        public Robot Robot
        {
            get { return Master; }
        }

        /// <summary>
        /// The robot's own stats, built on first use.
        /// </summary>
        public RobotStats Stats
        {
            get
            {
                if (_stats == null)
                {
                    _stats = _enemy != null ? (RobotStats)new EnemyRobotStats(_enemy) : new GamerRobotStats(this);
                }
                return _stats;
            }
        }

        /// <summary>
        /// The stats with the pilot's share added, built on first use.
        /// </summary>
        public FilteredStats FilteredStats
        {
            get
            {
                if (_filteredStats == null)
                {
                    _filteredStats = new RobotPlusPilotStats(Stats, Pilot);
                }
                return _filteredStats;
            }
        }
    }
}
