/*
 * Holds one skill entry of a robot, with its master id and level, and resolves the master
 * RobotSkill and its level table on each read. Slot is not serialized and is filled by
 * GamerRobot.GetUpdatedSkills. CurrentLevel, NextLevel and Unlocked read through Skill, which is
 * null for an unknown id, so they need a known SkillId.
 */
using System;
using Newtonsoft.Json;
using BridaFen.Common;
using ThriftMasterData;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Model
{
    public class GamerRobotSkill : ICloneable
    {
        public GamerRobotSkill()
        {
        }

        [JsonProperty("skillId")]
        public int SkillId { get; set; }

        [JsonProperty("level")]
        public int Level { get; set; }

        public int Slot { get; set; }

        public object Clone()
        {
            GamerRobotSkill skill = new GamerRobotSkill();

            return this.Clone(skill);
        }

        /// <summary>
        /// Copies SkillId and Level only; Slot is left at its default.
        /// </summary>
        public object Clone(GamerRobotSkill clone)
        {
            clone.SkillId = this.SkillId;
            clone.Level = this.Level;

            return clone;
        }

        public RobotSkill Skill
        {
            get
            {
                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                return master.RobotSkill != null && master.RobotSkill.ContainsKey(SkillId) ? master.RobotSkill[SkillId] : null;
            }
        }

        public SkillLevel CurrentLevel
        {
            get
            {
                Dictionary<int, SkillLevel> levels = Skill.SkillLevelPattern;
                // Looks up the level table by Level for CurrentLevel and by Level + 1 for
                // NextLevel. Null means no entry, for example past the last level.
                return levels.ContainsKey(Level) ? levels[Level] : null;
            }
        }

        public SkillLevel NextLevel
        {
            get
            {
                Dictionary<int, SkillLevel> levels = Skill.SkillLevelPattern;
                return levels.ContainsKey(Level + 1) ? levels[Level + 1] : null;
            }
        }

        public bool Unlocked(int osVer)
        {
            // Unlocked when the skill's required core version is at or below the given version; 3
            // <= 3 counts as unlocked.
            return Skill.ReqCoreVer <= osVer;
        }
    }
}
