/*
 * Read-only robot description: identity, grade and level, affinity, combat numbers, FX and
 * projectile asset names, a flying flag, and the attack, robot and pilot skill models.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Stats
{
    public interface IRobotStats
    {

        int RobotID { get; }

        int AssetFamilyId { get; }

        string Name { get; }

        int Grade { get; }

        int Level { get; }

        int LevelMax { get; }

        RobotAffinity Affinity { get; }

        /// <summary>
        /// Hp is int here, while its IFilteredStats counterpart is a float stat.
        /// </summary>
        int Hp { get; }

        float Agility { get; }

        float Defense { get; }

        float Attack { get; }

        int AttackRange { get; }

        float CriticalRate { get; }

        float CriticalMultiplier { get; }

        float Shield { get; }

        /// <summary>
        /// Mobility, AttackRange and InitSkillGauge are also int; the other combat numbers are
        /// float.
        /// </summary>
        int Mobility { get; }

        int InitSkillGauge { get; }

        string AttackFXPreset { get; }

        string AttackImpactFXPreset { get; }

        string RangedProjectilePrefab { get; }

        string RangedProjectileFXPreset { get; }

        bool Flying { get; }

        RobotAttackSkillModel AttackSkill { get; }

        IEnumerable<RobotSkillModel> RobotSkills { get; }

        IEnumerable<PilotSkillModel> PilotSkills { get; }
    }
}
