/*
 * Holds one robot the player owns, as read from JSON, and answers questions about it by looking up
 * master data through SuperNovaModelManager on every read. The properties shown keep no cached
 * results, so they follow whatever MasterData and Gamer are registered at the time. Core module
 * state is split three ways: the body's slot-to-module map for the current core version, the
 * family's assignment list, and the robot's own CoreModuleIds array. Level and XP helpers combine
 * RobotLevel thresholds with the player's robot level cap. The comparer classes at the end sort
 * robots in ascending order, either by stats computed through GamerRobotStats or by fields of the
 * master body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    public class GamerRobot : ICloneable
    {
        private GamerRobotSkill _interactableSkill;

        public GamerRobot()
        {
        }

        /// <summary>
        /// Serialized as "robotId"; it selects the body in master.Robot, and Master, Stength, the
        /// filters and most comparers go through that body.
        /// </summary>
        [JsonProperty("robotId")]
        public int RobotBodyId { get; set; }

        [JsonProperty("obtainedAt")]
        public int ObtainedAt { get; set; }

        /// <summary>
        /// Indexed from 0, while master slot keys start at 1, so slot n is read at index n - 1; a
        /// value of 0 marks an empty slot.
        /// </summary>
        [JsonProperty("coremodules")]
        public int[] CoreModuleIds { get; set; }

        [JsonProperty("xp")]
        public long Xp { get; set; }

        /// <summary>
        /// Serialized as "coreVer". This core version decides which skills are unlocked, which core
        /// module assignments apply, and which entries CurrentVersion and NextVersion return.
        /// </summary>
        [JsonProperty("coreVer")]
        public int OSVer { get; set; }

        [JsonProperty("skills")]
        public Dictionary<int, GamerRobotSkill> Skills { get; set; }

        [JsonProperty("basehp")]
        public int BaseHP { get; set; }

        /// <summary>
        /// The AI chip fitted to the robot; 0 when it has none.
        /// </summary>
        [JsonProperty("aiId")]
        public int AiId { get; set; }

        /// <summary>
        /// Master data of the fitted AI chip; null when none is fitted or the id is unknown.
        /// </summary>
        public AIChip MasterAI
        {
            get
            {
                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                AIChip aiChip = null;
                // An id of 0 skips the lookup. When the id is missing from master data,
                // TryGetValue leaves aiChip null.
                if (AiId != 0)
                {
                    master.AIChip.TryGetValue(AiId, out aiChip);
                }
                return aiChip;
            }
        }

        public GamerRobotSkill[] UnlockedSkills()
        {
            List<GamerRobotSkill> skills = new List<GamerRobotSkill>();
            // Skills must be non-null here; an empty dictionary yields an empty array. Unlock is
            // judged against the robot's core version.
            foreach (GamerRobotSkill skill in Skills.Values)
            {
                if (skill.Unlocked(OSVer))
                {
                    skills.Add(skill);
                }
            }

            return skills.ToArray();
        }

        /// <summary>
        /// Writes each dictionary key into the Slot of its skill before returning the skills. The
        /// instances are the ones stored in Skills, so callers see Slot set on them afterward.
        /// </summary>
        public List<GamerRobotSkill> GetUpdatedSkills
        {
            get
            {
                var updatedSkills = new List<GamerRobotSkill>(Skills.Count);

                foreach (var slot in Skills.Keys)
                {
                    var skill = Skills[slot];
                    skill.Slot = slot;
                    updatedSkills.Add(skill);
                }

                return updatedSkills;
            }
        }

        public GamerRobotSortType SortType { get; set; }

        public GamerRobotSkill ManualSkill
        {
            get
            {
                // Reads the skill stored under key 1; the Dictionary indexer throws when that key
                // is absent.
                return Skills[1];
            }
        }

        public Robot Master
        {
            get
            {
                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                // Returns null when the body id is unknown to master data. Members that read
                // Master without a null check, such as CanUpgradeRobot, the static filters and the
                // grade and name comparers, need a known body.
                return master.Robot.ContainsKey(RobotBodyId) ? master.Robot[RobotBodyId] : null;
            }
        }

        public Dictionary<int, int> CoreModuleAssignment // Slot to Core Id
        {
            get
            {
                // Map from slot number (starting at 1) to core module id, taken from the body for
                // the robot's current OSVer.
                return Master.CoreModuleAssignment(OSVer);
            }
        }

        public List<CoreModuleAssignment> CurrentCoreModuleAssignments
        {
            get
            {
                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                Robot body = Master;
                // Gives an empty list instead of null when the body cannot be found.
                return body != null ? master.GetCoreModuleAssignmentList(Master.FamilyId, OSVer) : new List<CoreModuleAssignment>();
            }
        }

        public bool IsReadyForCoreUpgrade
        {
            get
            {
                // True only when every position in the assignment list has a non-zero id in
                // CoreModuleIds. If the list has 3 entries and CoreModuleIds is [5, 0, 7], index 1
                // fails and the result is false; positions past the array's length also count as
                // unassigned.
                List<CoreModuleAssignment> assignments = CurrentCoreModuleAssignments;
                if (assignments == null || assignments.Count <= 0)
                {
                    return false;
                }
                for (int i = 0; i < assignments.Count; i++)
                {
                    if (!IsCoreModuleAssigned(i))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool CoreModuleAsignmentReady
        {
            get
            {
                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

                // True as soon as one slot is empty, its module exists in master data, the robot's
                // level meets the module's MinRobotLevel, and the gamer owns at least one copy.
                // The inventory is keyed by the id as a string. Example: slot 2 maps to 301,
                // CoreModuleIds[1] is 0, MinRobotLevel is 10, CurrentLevel is 12, and
                // CoreModules["301"] is 1, so the result is true.
                Dictionary<int /*slot*/, int /*id*/> slotsToAssignment = CoreModuleAssignment;

                foreach (var slotAssignment in slotsToAssignment)
                {
                    if (!master.CoreModule.ContainsKey(slotAssignment.Value))
                        continue;

                    CoreModule coreModule = master.CoreModule[slotAssignment.Value];

                    if (CoreModuleIds[slotAssignment.Key - 1] != 0)
                        continue;

                    if (coreModule.MinRobotLevel > CurrentLevel)
                        continue;

                    if (gamer.CoreModules.ContainsKey(slotAssignment.Value.ToString()))
                        if (gamer.CoreModules[slotAssignment.Value.ToString()] > 0)
                            return true;
                }

                return false;
            }
        }

        public bool CanUpgradeRobot
        {
            get
            {
                // Needs a required module whose owned count has reached UpgradeModuleCount. For
                // example, 3 owned against a count of 3 is enough.
                if (Master.RequiredModule != null && Master.RequiredModule.UserCount >= Master.UpgradeModuleCount)
                {
                    return true;
                }

                return false;
            }
        }

        public bool CoreModuleCraftingReady
        {
            get
            {

                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

                // Uses the same slot walk as CoreModuleAsignmentReady, but the module must also be
                // craftable, and the gamer must hold the crafting materials instead of a finished
                // module.
                Dictionary<int /*slot*/, int /*id*/> slotsToAssignment = CoreModuleAssignment;

                foreach (var slotAssignment in slotsToAssignment)
                {
                    if (!master.CoreModule.ContainsKey(slotAssignment.Value))
                        continue;

                    CoreModule coreModule = master.CoreModule[slotAssignment.Value];

                    if (CoreModuleIds[slotAssignment.Key - 1] != 0)
                        continue;

                    if (!coreModule.IsCraftable)
                        continue;

                    if (coreModule.MinRobotLevel > CurrentLevel)
                        continue;

                    if (gamer.HasMaterialsToCraft(coreModule))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Takes an index that starts at 0 and returns null when the index is negative or past the
        /// end. Unlike CurrentCoreModuleAssignments, it reads Master.FamilyId directly, so the body
        /// has to resolve.
        /// </summary>
        public CoreModuleAssignment GetCurrentCoreModuleAssignments(int index)
        {
            if (index < 0)
            {
                return null;
            }
            MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
            List<CoreModuleAssignment> assignments = master.GetCoreModuleAssignmentList(Master.FamilyId, OSVer);
            if (index >= assignments.Count)
            {
                return null;
            }

            return assignments[index];
        }

        /// <summary>
        /// Takes an index into CoreModuleIds that starts at 0, unlike GetCoreModule, whose slot
        /// starts at 1. A null array or an index out of range both give false.
        /// </summary>
        public bool IsCoreModuleAssigned(int slot)
        {
            if (CoreModuleIds == null)
            {
                return false;
            }

            if (0 > slot || slot >= CoreModuleIds.Length)
            {
                return false;
            }

            return CoreModuleIds[slot] != 0;
        }

        public CoreVersion CurrentVersion
        {
            get
            {

                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                return master.CoreVersion.ContainsKey(OSVer) ? master.CoreVersion[OSVer] : null;
            }
        }

        public CoreVersion NextVersion
        {
            get
            {

                MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
                // Looks up the core version one above OSVer; null means master data defines no
                // further version.
                return master.CoreVersion.ContainsKey(OSVer + 1) ? master.CoreVersion[OSVer + 1] : null;
            }
        }

        public CoreModule GetCoreModule(int slot)
        {
            // The slot starts at 1: slot 1 reads CoreModuleIds[0]. Slot 0, a slot past the length,
            // or an empty slot gives null.
            if (CoreModuleIds == null || 1 > slot || slot > CoreModuleIds.Length)
            {
                return null;
            }
            int coreId = CoreModuleIds[slot - 1];
            if (coreId == 0)
            {
                return null;
            }

            MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
            return master.CoreModule.ContainsKey(coreId) ? master.CoreModule[coreId] : null;
        }

        public object Clone()
        {
            GamerRobot gamerRobot = new GamerRobot();

            return this.Clone(gamerRobot);
        }

        /// <summary>
        /// Fills an existing instance and returns it. CoreModuleIds gets a new array, so edits to
        /// it do not reach the source. Skills gets a new dictionary that holds the same
        /// GamerRobotSkill instances. SortType is not copied. Both CoreModuleIds and Skills must be
        /// non-null, because Array.Clone and the Dictionary copy constructor need an instance.
        /// </summary>
        public object Clone(GamerRobot clone)
        {
            clone.RobotBodyId = this.RobotBodyId;
            clone.ObtainedAt = this.ObtainedAt;
            clone.CoreModuleIds = (int[])this.CoreModuleIds.Clone();

            clone.Xp = this.Xp;
            clone.OSVer = this.OSVer;

            clone.Skills = new Dictionary<int, GamerRobotSkill>(this.Skills);
            clone.BaseHP = this.BaseHP;
            clone.AiId = this.AiId;

            return clone;
        }


        public int Cooldown
        {
            get
            {
                return 1;
            }
        }

        public int LevelMax
        {
            get
            {
                PlayerLevel currentPlayerLevel = SuperNovaModelManager.Instance.Get<Gamer>().CurrentPlayerLevel;
                // The cap is the player's PlayerLevel.MaxRobotLevel; when the player has no
                // PlayerLevel, the player's own level is the cap.
                return currentPlayerLevel != null ? currentPlayerLevel.MaxRobotLevel : SuperNovaModelManager.Instance.Get<Gamer>().CurrentLevel;
            }
        }

        /// <summary>
        /// The highest XP that still counts as LevelMax. If LevelMax is 10 and level 11 starts at
        /// 5000 XP, this is 4999.
        /// </summary>
        public long XPMax { get { return (RobotLevel.GetXpForLevel(LevelMax+1) - 1); } }

        public long XpGainCurrentLevel
        {
            get
            {
                // XP earned inside the current level. With Xp 1250 and the current level starting
                // at 1000, this gives 250.
                long currentLevelXP = RobotLevel.GetXpForLevel(RobotLevel.GetLevelFromXp(Xp));
                return Xp - currentLevelXP;
            }
        }

        public int CurrentLevel
        {
            get
            {
                return RobotLevel.GetLevelFromXp(Xp);
            }
        }

        /// <summary>
        /// Same family at the requested grade. Only the body id changes on a copy made by Clone, so
        /// XP, core modules and skills stay the same. Returns null when the family has no robot at
        /// that grade.
        /// </summary>
        public GamerRobot GetSimulatedClone(int grade)
        {
            MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();

            Robot simulatedRobot = master.GetRobot(Master.FamilyId, grade);
            if (simulatedRobot == null)
            {
                return null;
            }
            GamerRobot clone = (GamerRobot)this.Clone();
            clone.RobotBodyId = simulatedRobot.Id;
            return clone;
        }

        public GamerRobot NextGradeSimulatedClone
        {
            get
            {
                // Returns null when no robot exists one grade above the current body.
                return this.GetSimulatedClone(Master.Grade + 1);
            }
        }

        public bool CanGainXP
        {
            get
            {
                // At the cap level, gaining stops once Xp is within 1 of the next threshold, which
                // means Xp equals XPMax. With the threshold at 5000, Xp 4999 gives false and 4998
                // gives true.
                if (CurrentLevel > LevelMax)
                {
                    return false;
                }
                else if (CurrentLevel == LevelMax)
                {
                    long xpToNextLevel = RobotLevel.GetXpForLevel(LevelMax+1);
                    if ((xpToNextLevel - Xp) <= 1L)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool CanGainLevel
        {
            get
            {
                return CurrentLevel < LevelMax;
            }
        }

        public string ToString()
        {
            return "GamerRobot: " + RobotBodyId + " " + Xp + " " + ObtainedAt;
        }

        /// <summary>
        /// Six "LABEL value" strings in a fixed order, all from one GamerRobotStats built for this
        /// robot.
        /// </summary>
        public List<string> StatKicker()
        {
            List<string> robotPreviewInfo = new List<string>();
            GamerRobotStats stats = new GamerRobotStats(this);
            robotPreviewInfo.Add(string.Format("{0} {1}", "HP", stats.Hp));
            robotPreviewInfo.Add(string.Format("{0} {1}", "DEFENSE", stats.Defense));
            robotPreviewInfo.Add(string.Format("{0} {1}", "ATTACK", stats.Attack));
            robotPreviewInfo.Add(string.Format("{0} {1}", "AGILITY", stats.Agility));
            robotPreviewInfo.Add(string.Format("{0} {1}", "SHIELD", stats.Shield));
            robotPreviewInfo.Add(string.Format("{0} {1}", "ATK RNG", stats.AttackRange));
            return robotPreviewInfo;
        }

        /// <summary>
        /// Static predicates on the master body, usable as filter delegates; each one needs Master
        /// to resolve.
        /// </summary>
        public static bool Filter2Legs(GamerRobot robot)
        {
            return robot.Master.NumLegs == 2;
        }

        public static bool Filter4Legs(GamerRobot robot)
        {
            return robot.Master.NumLegs == 4;
        }

        public static bool FilterG4Plus(GamerRobot robot)
        {
            return robot.Master.Grade >= 4;
        }

        public static bool FilterG5Plus(GamerRobot robot)
        {
            return robot.Master.Grade >= 5;
        }

        public double Stength
        {
            get
            {
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

                // Both coefficients come from the gamer's tables at row AffinityId, column 0. The
                // Unit is built with no pilot and no RobotInfo, and its TotalStrength is returned.
                double attackCoefficient = gamer.CurrentAttackCoefficients[this.Master.AffinityId, 0];
                double defenseCoefficient = gamer.CurrentDefenseCoefficients[this.Master.AffinityId, 0];

                Unit self = new Unit(this, (GamerPilot)null, attackCoefficient, defenseCoefficient, (RobotInfo)null);
                return self.TotalStrength;
            }
        }
    }

    public class GamerRobotAgilityComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            // A new GamerRobotStats is built for both robots on every comparison, so a sort
            // computes stats again on each compare.
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.Agility.CompareTo(bStats.Agility);
        }
    }

    public class GamerRobotAttackComparer : Comparer<GamerRobot>
    {

        public override int Compare(GamerRobot a, GamerRobot b)
        {
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.Attack.CompareTo(bStats.Attack);
        }
    }

    public class GamerRobotDefenseComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.Defense.CompareTo(bStats.Defense);
        }
    }

    public class GamerRobotGradeComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            return a.Master.Grade.CompareTo(b.Master.Grade);
        }
    }

    public class GamerRobotHpComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.Hp.CompareTo(bStats.Hp);
        }
    }

    public class GamerRobotLevelComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            return a.CurrentLevel.CompareTo(b.CurrentLevel);
        }
    }

    public class GamerRobotMobilityComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.Mobility.CompareTo(bStats.Mobility);
        }
    }

    public class GamerRobotNameComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            // Uses string.CompareTo, which orders names by the current culture.
            return a.Master.Name.CompareTo(b.Master.Name);
        }
    }

    public class GamerRobotNewestComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            // Ascending by obtain time, so robots obtained earlier sort first.
            return a.ObtainedAt.CompareTo(b.ObtainedAt);
        }
    }

    public class GamerRobotRangeComparer : Comparer<GamerRobot>
    {
        public override int Compare(GamerRobot a, GamerRobot b)
        {
            GamerRobotStats aStats = new GamerRobotStats(a);
            GamerRobotStats bStats = new GamerRobotStats(b);

            return aStats.AttackRange.CompareTo(bStats.AttackRange);
        }
    }
}
