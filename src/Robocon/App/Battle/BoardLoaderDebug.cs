using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using System;
using System.Collections.Generic;
using System.Linq;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    /// <summary>
    /// Describes how to unify robots from any source.
    /// </summary>
    [Serializable]
    public class RobotLoadInfo
    {
        /// <summary>
        /// Which source contains robot-data?
        /// </summary>
        public RobotLoadSource source;

        /// <summary>
        /// Load from PlayerRobots: must provide player-robot's ID.
        /// </summary>
        [PlayerRobotIdField]
        public int playerRobotFamilyId;

        /// <summary>
        /// Load from WaveEnemies. Must provide wave-enemy-ID.
        /// </summary>
        [WaveEnemyIdField]
        public long waveEnemyId;

        /// <summary>
        /// Load from RobotMasterData. Must provide creature-ID.
        /// </summary>
        [RobotFamilyIdField]
        public int robotFamilyId;

        /// <summary>
        /// Robot should have this level.
        /// </summary>
        public int level;

        /// <summary>
        /// Robot should have this core-version.
        /// </summary>
        [CoreVersionIdField]
        public int coreVersion;

        /// <summary>
        /// Robot should have this grade.
        /// </summary>
        public int grade;

        /// <summary>
        /// Does this info describe a completed robot, or
        /// does it obtain data in a later procedure step?
        /// </summary>
        public bool needsLoad = false;

        /// <summary>
        /// Where does robot data come from?
        /// </summary>
        public enum RobotLoadSource
        {
            /// <summary>
            /// Selects which ID field in RobotLoadInfo is meaningful: playerRobotFamilyId,
            /// waveEnemyId or robotFamilyId.
            /// </summary>
            PlayerRobots,
            WaveEnemies,
            RobotMasterData,
        }
    }

    /// <summary>
    /// Describes how to unify pilots from any source.
    /// </summary>
    [Serializable]
    public class PilotLoadInfo
    {
        /// <summary>
        /// Load from RobotMasterData. Must provide creature-ID.
        /// </summary>
        [PilotFamilyIdField]
        public int pilotFamilyId;

        /// <summary>
        /// Robot should have this grade.
        /// </summary>
        [PilotGradeField]
        public int grade;

        /// <summary>
        /// The ID of the pilot.
        /// a combination of pilotFamilyId and grade.
        /// </summary>
        public int pilotId;


        /// <summary>
        /// Does this info describe a completed robot, or
        /// does it obtain data in a later procedure step?
        /// </summary>
        public bool needsLoad = false;
    }

    /// <summary>
    /// Creature's appearance and performance.
    /// </summary>
    [Serializable]
    public class DebugRobot : IRobotStats
    {
        /// <summary>
        /// Which Asset-Family should be chosen for prefab?
        /// </summary>
        [LoadableRobot]
        public RobotLoadInfo robotLoadInfo = null;

        /// <inheritdoc cref="IRobotStats.RobotID"/>
        public int robotID;

        /// <inheritdoc cref="IRobotStats.Flying"/>
        public bool flying = false;

        /// <inheritdoc cref="IRobotStats.AssetFamilyId"/>
        public int assetFamilyId;

        /// <inheritdoc cref="IRobotStats.Name"/>
        public string name;

        /// <inheritdoc cref="IRobotStats.Grade"/>
        public int grade;

        /// <inheritdoc cref="IRobotStats.Affinity"/>
        public RobotAffinity affinity;

        /// <inheritdoc cref="IRobotStats.Agility"/>
        public float agility;

        /// <inheritdoc cref="IRobotStats.Defense"/>
        public float defense;

        /// <inheritdoc cref="IRobotStats.Attack"/>
        public float attack;

        /// <inheritdoc cref="IRobotStats.AttackRange"/>
        public int attackRange;

        /// <inheritdoc cref="IRobotStats.Shield"/>
        public float shield;

        /// <inheritdoc cref="IRobotStats.Hp"/>
        public int hp;

        /// <inheritdoc cref="IRobotStats.Level"/>
        public int level;

        /// <inheritdoc cref="IRobotStats.CriticalRate"/>
        public float criticalRate;
            
        /// <inheritdoc cref="IRobotStats.CriticalMultiplier"/>
        public float criticalMultiplier;
            
        /// <inheritdoc cref="IRobotStats.InitSkillGauge"/>
        public int initSkillGauge;

        /// <summary>
        /// Defaults to 2. Copy does not overwrite it, so a copied robot keeps its own mobility
        /// value.
        /// </summary>
        public int mobility = 2;

        public string AttackFXPreset => attackFXPreset;
        public string attackFXPreset;

        public string AttackImpactFXPreset => attackImpactFXPreset;
        public string attackImpactFXPreset;

        public string RangedProjectilePrefab => rangedProjectilePrefab;
        public string rangedProjectilePrefab;

        public string RangedProjectileFXPreset => rangedProjectileFXPreset;
        public string rangedProjectileFXPreset;

        /// <summary>
        /// A new model is created on every read, so callers should not expect the same instance
        /// back.
        /// </summary>
        public RobotAttackSkillModel AttackSkill => new RobotAttackSkillModel(this);

        /// <summary>
        /// The skills of this robot.
        /// </summary>
        public List<DebugRobotSkill> debugRobotSkills;

        /// <summary>
        /// Skill models are built once from master data and cached. The lookup throws if a skill ID
        /// is missing from RobotSkill.
        /// </summary>
        public IEnumerable<RobotSkillModel> RobotSkills
        {
            get
            {
                if (internalRobotSkills == null)
                {
                    MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();
                    // A null debugRobotSkills list makes Select throw. Edits to the list after the
                    // first read are not seen until the cache is reset.
                    internalRobotSkills = debugRobotSkills.Select(s => new RobotSkillModel(data.RobotSkill[s.skillId], s.skillLevel)).ToList();
                }
                return internalRobotSkills;
            }
        }


        /// <summary>
        /// Same lazy cache as RobotSkills, built from PilotSkill master data.
        /// </summary>
        public IEnumerable<PilotSkillModel> PilotSkills
        {
            get
            {
                if (internalPilotSkills == null)
                {
                    MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();
                    internalPilotSkills = debugPilotSkills.Select(s => new PilotSkillModel(data.PilotSkill[s.skillId], s.skillLevel)).ToList();
                }
                return internalPilotSkills;
            }
        }

        /// <summary>
        /// The maximum level is reported as the current level.
        /// </summary>
        public int LevelMax => this.Level;

        /// <summary>
        /// Internal handling for the robot skills, so that we do not have to overwrite the interface member.
        /// </summary>
        List<RobotSkillModel> internalRobotSkills = null;

        /// <summary>
        /// Pilot information, if any
        /// </summary>
        [LoadablePilot]
        public PilotLoadInfo pilotLoadInfo;


        /// <summary>
        /// The skills of this pilot.
        /// </summary>
        public List<DebugPilotSkill> debugPilotSkills;

        /// <summary>
        /// Internal handling of the pilot skills, so that we do not have to overwrite the interface member.
        /// </summary>
        List<PilotSkillModel> internalPilotSkills = null;
        /// <summary>
        /// Copies stats from any IRobotStats. Mobility, criticalRate, pilot data and load info are
        /// left unchanged.
        /// </summary>
        public void Copy(IRobotStats source)
        {
            this.robotID = source.RobotID;
            this.assetFamilyId = source.AssetFamilyId;
            this.name = source.Name;
            this.grade = source.Grade;
            this.hp = source.Hp;
            this.level = source.Level;
            this.agility = source.Agility;
            this.criticalMultiplier = source.CriticalMultiplier;
            this.affinity = source.Affinity;
            this.defense = source.Defense;
            this.attack = source.Attack;
            this.attackRange = source.AttackRange;
            this.initSkillGauge = source.InitSkillGauge;
            this.shield = source.Shield;

            // The source's skills are converted to editable id/level pairs.
            this.debugRobotSkills = source.RobotSkills.Select(s =>
            {
                DebugRobotSkill ds = new DebugRobotSkill();
                ds.Copy(s);
                return ds;
            }).ToList();

            //Reset Robot's skills
            this.internalRobotSkills = null;

            this.flying = source.Flying;

            this.attackFXPreset = source.AttackFXPreset;
            this.attackImpactFXPreset = source.AttackImpactFXPreset;
            this.rangedProjectilePrefab = source.RangedProjectilePrefab;
            this.rangedProjectileFXPreset = source.RangedProjectileFXPreset;
        }

        public int RobotID => robotID;

        public bool Flying => flying;

        public int Mobility => this.mobility;

        public int AssetFamilyId => assetFamilyId;

        public string Name => name;

        public int Grade => grade;

        public RobotAffinity Affinity => affinity;


        public float Agility => agility;

        public float Defense => defense;

        public float Attack => attack;

        public int AttackRange => attackRange;

        public float Shield => shield;

        public int Hp => hp;

        public int Level => level;


        public float CriticalRate => criticalRate;

        public float CriticalMultiplier => criticalMultiplier;

        public int InitSkillGauge => initSkillGauge;

    }

    /// <summary>
    /// Debug-variation of SuperNova robots.
    /// </summary>
    [Serializable]
    public class DebugRobotSkill
    {
        /// <summary>
        /// Which skill is validated
        /// </summary>
        [SkillIdField]
        public int skillId;

        /// <summary>
        /// How powerful is the skill
        /// </summary>
        public int skillLevel;

        /// <summary>
        /// Stores only the ID and level, which are enough for RobotSkills to rebuild the model.
        /// </summary>
        public void Copy(RobotSkillModel source)
        {
            this.skillId = source.id;
            this.skillLevel = source.level;
        }


    }

    /// <summary>
    /// Debug-variation of SuperNova robots.
    /// </summary>
    [Serializable]
    public class DebugPilotSkill
    {
        /// <summary>
        /// Which skill is investigated
        /// </summary>
        [SkillIdField]
        public int skillId;

        /// <summary>
        /// Which level does this skill possess right now
        /// </summary>
        public int skillLevel;

        /// <summary>
        /// Stores only the ID and level, which are enough for PilotSkills to rebuild the model.
        /// </summary>
        public void Copy(PilotSkillModel source)
        {
            this.skillId = source.id;
            this.skillLevel = source.level;
        }


    }

    /// <summary>
    /// New property attribute to select the proper AssetFamilyId from the robot or enemy master data.
    /// </summary>
    public class LoadableRobot : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the PlayerRobotId field in a LoadableRobotAttribute which displays the corresponding robot family name in the inspector.
    /// </summary>
    public class PlayerRobotIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the CreatureId field in a LoadableRobotAttribute which looks up the robot family name in the master data for this value and display it in the inspector.
    /// </summary>
    public class RobotFamilyIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the WaveEnemyId field in a LoadableRobotAttribute which looks up the corresponding robot family name in the master data for this value and display it in the inspector.
    /// </summary>
    public class WaveEnemyIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the CreatureId field in a LoadableRobotAttribute which looks up the corresponding robot family name in the master data for this value and display it in the inspector.
    /// </summary>
    public class CoreVersionIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the BattlefieldId field to display the appropriate battlefield name in the inspector.
    /// </summary>
    public class BattlefieldIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the environmentOverride to display the appropriate environment name.
    /// </summary>
    public class EnvironmentIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the SkillId field to display the skill name in the inspector.
    /// </summary>
    public class SkillIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// New property attribute to display the skill for the master data.
    /// </summary>
    public class PilotFamilyIdField : PropertyAttribute
    {
    }

    /// <summary>
    /// New property attribute to display the pilot name for the master data.
    /// </summary>
    public class PilotGradeField : PropertyAttribute
    {
    }

    /// <summary>
    /// PropertyAttribute for the PilotId field in a LoadableRobotAttribute which displays the corresponding pilot name in the inspector.
    /// </summary>
    public class LoadablePilot : PropertyAttribute
    {
    }
}
