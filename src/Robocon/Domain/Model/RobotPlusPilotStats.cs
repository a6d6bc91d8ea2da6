/*
 * Wraps the robot's stats and the pilot in a private Combined view, which works out each stat from
 * the robot's value, the pilot's fraction and any combo boost. The Combined view is handed to the
 * FilteredStats base, and the same view is read back to split HP, mobility, attack range and skill
 * gauge into robot and pilot parts. The combo boost is looked up once, when Combined is built,
 * from master data keyed by pilot id. The stat getters recompute from RobotStats on each read.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Stats of a robot flown by a pilot. The pilot boosts the robot's HP, attack, defense and agility
    /// by its own shares (fractions: 0.15 adds 15% of the robot's, as the pilot's boost views show them);
    /// when the pilot's organization belongs to the robot's manufacturer, the pilot's combo boost
    /// adds HP, mobility, attack range and initial skill gauge too. The robot* and pilot* fields
    /// keep the two shares apart for display.
    /// </summary>
    public class RobotPlusPilotStats : FilteredStats
    {
        /// <summary>
        /// Each pilot* value is the combined stat minus the robot's. For HP it holds both the
        /// pilot's fraction and the combo HP: robot 1000, pilot share 0.15 and combo 50 give 1200,
        /// so pilotHP is 200. Mobility, attack range and skill gauge get a pilot part only from the
        /// combo, so they are 0 without one.
        /// </summary>
        public readonly int robotHp;
        public readonly int pilotHP;
        public readonly int robotMobility;
        public readonly int pilotMobility;
        public readonly int robotAttackRange;
        public readonly int pilotAttackRange;
        public readonly int robotInitSkillGauge;
        public readonly int pilotInitSkillGauge;

        /// <summary>
        /// Chaining to the private constructor lets one Combined instance feed both base(...) and
        /// the split that follows.
        /// </summary>
        public RobotPlusPilotStats(RobotStats robotStats, CompletePilot pilot)
            : this(new Combined(robotStats, pilot))
        {
        }

        private RobotPlusPilotStats(Combined stats) : base(stats)
        {
            robotHp = stats.RobotStats.Hp;
            pilotHP = stats.Hp - robotHp;
            robotMobility = stats.RobotStats.Mobility;
            pilotMobility = stats.Mobility - robotMobility;
            robotAttackRange = stats.RobotStats.AttackRange;
            pilotAttackRange = stats.AttackRange - robotAttackRange;
            robotInitSkillGauge = stats.RobotStats.InitSkillGauge;
            pilotInitSkillGauge = stats.InitSkillGauge - robotInitSkillGauge;
            // A flag is true only when a combo applies and adds a nonzero amount to that stat. A
            // combo that adds 0 HP leaves IsComboHp false.
            IsComboHp = stats.Combo != null && stats.Combo.Hp != 0;
            IsComboMobility = stats.Combo != null && stats.Combo.Mobility != 0;
            IsComboAttackRange = stats.Combo != null && stats.Combo.AttackRange != 0;
            IsComboInitSkillGauge = stats.Combo != null && stats.Combo.InitSkillGauge != 0;
        }

        public bool IsComboHp { get; private set; }
        public bool IsComboMobility { get; private set; }
        public bool IsComboAttackRange { get; private set; }
        public bool IsComboInitSkillGauge { get; private set; }

        /// <summary>
        /// The combo boost of a pilot on a robot, or null when there is no pilot, the pilot has no
        /// combo boost, or its organization is not of the robot's manufacturer.
        /// </summary>
        static ComboBoost GetComboBoost(Robot robot, Pilot pilot)
        {
            // A missing robot, pilot or organization means no combo.
            if (robot == null || pilot == null || pilot.Organization == null)
            {
                return null;
            }
            // The pilot's organization must share the robot's manufacturer id.
            if (pilot.Organization.ManufactId != robot.ManufactId)
            {
                return null;
            }
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            ComboBoost combo;
            // TryGetValue leaves combo null when master data has no entry for this pilot id.
            md.ComboBoost.TryGetValue(pilot.Id, out combo);
            return combo;
        }

        /// <summary>
        /// A robot's stats with the pilot's shares added and the pilot's unlocked skills.
        /// </summary>
        private class Combined : IRobotStats
        {
            public readonly RobotStats RobotStats;
            public readonly ComboBoost Combo;
            readonly Pilot _pilot;
            readonly List<PilotSkillModel> _pilotSkills = new List<PilotSkillModel>();

            public Combined(RobotStats robotStats, CompletePilot pilot)
            {
                RobotStats = robotStats;
                // A pilot whose id is not in master data counts as no pilot. It adds no shares,
                // combo or skills, even when it has unlocked skills.
                _pilot = pilot == null ? null : pilot.MasterPilot;
                // Passing a null _pilot here makes GetComboBoost return null at once.
                Combo = GetComboBoost(robotStats.Robot, _pilot);
                if (_pilot != null && pilot.UnlockedSkills != null)
                {
                    foreach (GamerPilotSkill skill in pilot.UnlockedSkills)
                    {
                        _pilotSkills.Add(new PilotSkillModel(skill.PilotSkill, skill.Level));
                    }
                }
            }

            public int RobotID { get { return RobotStats.RobotID; } }
            public int AssetFamilyId { get { return RobotStats.AssetFamilyId; } }
            public string Name { get { return RobotStats.Name; } }
            public int Grade { get { return RobotStats.Grade; } }
            public int Level { get { return RobotStats.Level; } }
            public int LevelMax { get { return RobotStats.LevelMax; } }
            public RobotAffinity Affinity { get { return RobotStats.Affinity; } }

            public int Hp
            {
                // The pilot share is truncated to an int before it is added, so 999 HP at 0.15
                // adds 149, not 149.85.
                get { return RobotStats.Hp + (_pilot == null ? 0 : (int)(RobotStats.Hp * _pilot.Hp)) + (Combo == null ? 0 : Combo.Hp); }
            }

            /// <summary>
            /// Agility, defense and attack scale by one plus the pilot's fraction and are not
            /// rounded. The combo boost never touches them.
            /// </summary>
            public float Agility { get { return RobotStats.Agility * (1 + (_pilot == null ? 0 : (float)_pilot.Agility)); } }
            public float Defense { get { return RobotStats.Defense * (1 + (_pilot == null ? 0 : (float)_pilot.Defense)); } }
            public float Attack { get { return RobotStats.Attack * (1 + (_pilot == null ? 0 : (float)_pilot.Atk)); } }
            public int AttackRange { get { return RobotStats.AttackRange + (Combo == null ? 0 : Combo.AttackRange); } }
            public int Mobility { get { return RobotStats.Mobility + (Combo == null ? 0 : Combo.Mobility); } }
            public int InitSkillGauge { get { return RobotStats.InitSkillGauge + (Combo == null ? 0 : Combo.InitSkillGauge); } }
            public float CriticalRate { get { return RobotStats.CriticalRate; } }
            public float CriticalMultiplier { get { return RobotStats.CriticalMultiplier; } }
            public float Shield { get { return RobotStats.Shield; } }
            public string AttackFXPreset { get { return RobotStats.AttackFXPreset; } }
            public string AttackImpactFXPreset { get { return RobotStats.AttackImpactFXPreset; } }
            public string RangedProjectilePrefab { get { return RobotStats.RangedProjectilePrefab; } }
            public string RangedProjectileFXPreset { get { return RobotStats.RangedProjectileFXPreset; } }
            public bool Flying { get { return RobotStats.Flying; } }
            /// <summary>
            /// A new model is built on every read, from this combined view rather than from the
            /// robot's own stats.
            /// </summary>
            public RobotAttackSkillModel AttackSkill { get { return new RobotAttackSkillModel(this); } }
            /// <summary>
            /// Robot skills pass through unchanged. The pilot skills are fixed at construction, so
            /// later unlocks on the pilot are not seen.
            /// </summary>
            public IEnumerable<RobotSkillModel> RobotSkills { get { return RobotStats.RobotSkills; } }
            public IEnumerable<PilotSkillModel> PilotSkills { get { return _pilotSkills; } }
        }
    }
}
