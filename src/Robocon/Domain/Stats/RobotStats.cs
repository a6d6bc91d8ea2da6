using System.Collections.Generic;
using System.Linq;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Stats
{
    /// <summary>
    /// Stats of a robot body from master data: HP, attack and defense grow by a fixed step per
    /// level above 1, and the core module boost is added on top. Without a simulated level the
    /// body is level 1.
    /// </summary>
    public class RobotStats : IRobotStats
    {
        protected Robot robot;

        private int _simulatedLevel = 1;
        private StatsBoost _boost;

        public RobotStats(Robot robot)
        {
            this.robot = robot;
        }

        public Robot Robot
        {
            get { return robot; }
        }

        /// <summary>
        /// Level used by this class's Level; subclasses that derive their level elsewhere ignore it.
        /// </summary>
        public void SetSimulatedLevel(int level)
        {
            _simulatedLevel = level;
        }

        /// <summary>
        /// Replaces the core module boost, e.g. to show what another grade would be with the same
        /// modules.
        /// </summary>
        public void SetSimulatedBoosts(StatsBoost boost)
        {
            _boost = boost;
        }

        /// <summary>
        /// The boost from the robot's core modules; a bare body has none.
        /// </summary>
        public virtual StatsBoost CoreModuleBoost()
        {
            return new StatsBoost();
        }

        /// <summary>
        /// Worked out once, on first use, unless a simulated boost was set.
        /// </summary>
        protected StatsBoost Boost
        {
            get
            {
                if (_boost == null)
                {
                    _boost = CoreModuleBoost();
                }
                return _boost;
            }
        }

        public virtual int Level
        {
            get { return _simulatedLevel; }
        }

        public virtual int LevelMax
        {
            get { return KeyValue.GetIntValue("robot_max_level", 99); }
        }

        /// <summary>
        /// A body can evolve when master data names a robot it upgrades into.
        /// </summary>
        public virtual bool IsEvolvable
        {
            get { return robot.UpgradeInto != 0; }
        }

        /// <summary>
        /// Levels gained above level 1, which each add one step of growth.
        /// </summary>
        int LevelsGained
        {
            get { return Level - 1; }
        }

        public int RobotID { get { return robot.Id; } }

        public int AssetFamilyId { get { return robot.FamilyId; } }

        public string Name { get { return robot.Name; } }

        public int Grade { get { return robot.Grade; } }

        public RobotAffinity Affinity { get { return (RobotAffinity)robot.AffinityId; } }

        public int BaseHp { get { return robot.Hp + (int)(robot.HpGrowth * LevelsGained); } }
        public float BaseAttack { get { return (float)(robot.Attack + robot.AttackGrowth * LevelsGained); } }
        public float BaseDefense { get { return (float)(robot.Defense + robot.DefenseGrowth * LevelsGained); } }
        public float BaseAgility { get { return (float)robot.Agility; } }
        public int BaseAttackRange { get { return robot.AttackRange; } }
        public int BaseMobility { get { return robot.Mobility; } }
        public float BaseCriticalRate { get { return (float)robot.CriticalRate; } }
        public float BaseCriticalMultiplier { get { return (float)robot.CriticalMultiplier; } }
        public int BaseInitSkillGauge { get { return robot.InitSkillGauge; } }

        public int HpBoost { get { return Boost.Hp; } }
        public float AttackBoost { get { return Boost.Attack; } }
        public float DefenseBoost { get { return Boost.Defense; } }
        public float AgilityBoost { get { return Boost.Agility; } }
        public int AttackRangeBoost { get { return Boost.AttackRange; } }
        public int MobilityBoost { get { return Boost.Mobility; } }
        public float CriticalRateBoost { get { return Boost.CriticalRate; } }
        public float CriticalMultiplierBoost { get { return Boost.CriticalMultiplier; } }
        public int InitSkillGaugeBoost { get { return Boost.InitSkillGauge; } }

        public int Hp { get { return BaseHp + HpBoost; } }
        public float Attack { get { return BaseAttack + AttackBoost; } }
        public float Defense { get { return BaseDefense + DefenseBoost; } }
        public float Agility { get { return BaseAgility + AgilityBoost; } }
        public int AttackRange { get { return BaseAttackRange + AttackRangeBoost; } }
        public int Mobility { get { return BaseMobility + MobilityBoost; } }
        public float CriticalRate { get { return BaseCriticalRate + CriticalRateBoost; } }
        public float CriticalMultiplier { get { return BaseCriticalMultiplier + CriticalMultiplierBoost; } }
        public int InitSkillGauge { get { return BaseInitSkillGauge + InitSkillGaugeBoost; } }

        public float Shield { get { return (float)robot.Shield; } }

        public int ViewRange { get { return robot.ViewRange; } }

        public bool Flying { get { return robot.Flying; } }

        public string AttackFXPreset { get { return robot.AttackFXPreset; } }

        public string AttackImpactFXPreset { get { return robot.AttackImpactFXPreset; } }

        public string RangedProjectilePrefab { get { return robot.RangedProjectilePrefab; } }

        public string RangedProjectileFXPreset { get { return robot.RangedProjectileFXPreset; } }

        /// <summary>
        /// A new model on every read.
        /// </summary>
        public RobotAttackSkillModel AttackSkill
        {
            get { return new RobotAttackSkillModel(this); }
        }

        /// <summary>
        /// A bare body has no skills of its own; owned and enemy robots add their levelled skills.
        /// </summary>
        public virtual IEnumerable<RobotSkillModel> RobotSkills
        {
            get { return Enumerable.Empty<RobotSkillModel>(); }
        }

        /// <summary>
        /// A robot alone has no pilot skills.
        /// </summary>
        public virtual IEnumerable<PilotSkillModel> PilotSkills
        {
            get { return Enumerable.Empty<PilotSkillModel>(); }
        }
    }
}
