/*
 * Reads a player-owned robot's level, experience, skills, OS version and core module state on top
 * of the shared robot stats. Level is derived from total XP, and the evolve, XP-to-next and body
 * power values build on it. The core module boost adds the modules in slots 1 to 6 and, as for
 * enemy robots, every family assignment with a core version below the OS version. Slot helpers map
 * a slot to its assigned module id and check the stored Gamer model's inventory and crafting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Stats
{
    public class GamerRobotStats : RobotStats
    {
        /// <summary>
        /// Members that check it for null fall back to defaults: XP 0, level cap 99, the base
        /// evolve rule, an empty boost and slot id 0.
        /// </summary>
        protected GamerRobot gamerRobotBody;

        public GamerRobotStats(GamerRobot gamerRobotBody) : base(gamerRobotBody.Master)
        {
            this.gamerRobotBody = gamerRobotBody;

            // Only unlocked skills are turned into skill models, each at its own stored level;
            // RobotSkills lists them after the base skills, and an empty array stands in when
            // UnlockedSkills returns null.
            GamerRobotSkill[] skills = gamerRobotBody.UnlockedSkills ();
            if (skills != null)
            {
                _skills = new RobotSkillModel[skills.Length];
                for (int i = 0; i < _skills.Length; ++i)
                {
                    GamerRobotSkill skill = skills[i];
                    _skills[i] = new RobotSkillModel(skill.Skill, skill.Level);
                }
            }
            else
            {
                _skills = new RobotSkillModel[0];
            }

        }
        RobotSkillModel[] _skills;
        public override IEnumerable<RobotSkillModel> RobotSkills {
            get {
                return base.RobotSkills.Concat (_skills);
            }
        }

        public GamerRobot GamerRobotBody
        {
            get
            {
                return gamerRobotBody;
            }
        }

        public DateTime DateAquired
        {
            get {
                return ServerTime.UnixTimeStampToDateTime (gamerRobotBody.ObtainedAt);
            }
        }

        public override StatsBoost CoreModuleBoost ()
        {
            StatsBoost coreModuleBoost = new StatsBoost ();
            if (gamerRobotBody == null) {
                return coreModuleBoost;
            }

            //CoreModule for slot
            if (gamerRobotBody.CoreModuleIds != null) {
                // Slots run 1 to 6; an empty slot, where GetCoreModule returns null, adds nothing.
                for (int i = 1; i <= 6; i++) {
                    CoreModule cm = gamerRobotBody.GetCoreModule (i);
                    if (cm != null) {
                        CoreModuleStats cms = new CoreModuleStats (cm);
                        coreModuleBoost.AddStats (cms);
                    }
                }
            }

            //CoreModule for OS
            if (OSVer > 1)
            {
                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
                List<CoreModuleAssignment> coreModuleAssignmentList = masterData.GetCoreModuleAssignmentList (robot.FamilyId);
                // Same rule as for enemies: OSVer 2 adds only the CoreVer 1 assignments.
                for (int i = 1; i < OSVer; ++i) {
                    foreach(CoreModuleAssignment cma in coreModuleAssignmentList) {
                        if (cma.CoreVer == i) {
                            coreModuleBoost.AddStats (cma.CoreModuleModel);
                        }
                    }
                }
            }

            return coreModuleBoost;
        }

        public bool OSUpgradable
        {            
            get {
                // True only when every slot from 1 up to the number of assignments holds a core
                // module; with 3 assignments and slot 2 empty the loop stops at slot 2 and gives
                // false, and with no assignments the loop never runs and the result is false.
                int length = gamerRobotBody.CoreModuleAssignment.Count;
                bool match = false;

                for (int i = 1; i <= length; ++i) {
                    CoreModuleStats stats = GetCoreModuleStats (i);
                    if (stats != null) {
                        match = true;
                    } else {
                        match = false;
                        break;
                    }
                }
                return match;
            }
        }

        public override bool IsEvolvable
        {
            get {
                if (gamerRobotBody == null) {
                    return base.IsEvolvable;
                }

                // With a robot, it is evolvable only when the master robot has a non-zero
                // UpgradeInto and the XP-derived level equals LevelMax.
                return Robot.UpgradeInto != 0 && Level == LevelMax;
            }
        }

        public long Xp
        {
            get
            {
                if (gamerRobotBody == null) {
                    return 0;
                }

                return gamerRobotBody.Xp;
            }
        }

        public long XpGainCurrentLevel
        {
            get {
                return gamerRobotBody.XpGainCurrentLevel;	
            }
        }

        public long XpToNextLevel
        {
            get {
                int currentLevel;
                long xp;
                long nextXp;

                // Only nextXp is used, minus the current XP; the level and xp outputs are
                // discarded.
                RobotLevel.GetLevelFromXp (Xp, out currentLevel, out xp, out nextXp);

                return nextXp - Xp;
            }
        }

        public long MaxXPCurrentLevel
        {
            get {
                MasterData data = SuperNovaModelManager.Instance.Get<MasterData> ();
                // Both lookups cap at level 99, so at level 99 both rows are the same and the
                // result is 0; at level 10 it is level 11's Xp minus level 10's.
                RobotLevel level = data.GetRobotLevel (Math.Min (Level, 99));
                RobotLevel levelNext = data.GetRobotLevel (Math.Min (Level + 1, 99));

                return levelNext.Xp - level.Xp;
            }
        }

        public override int Level
        {
            get
            {
                //In actuality, while level can be read from gamerRobot, it SHOULD bee calculated strictly with XP
                return RobotLevel.GetLevelFromXp (Xp);
            }
        }

        public override int LevelMax {
            get {
                if (gamerRobotBody == null) {
                    return 99;
                }
                return gamerRobotBody.LevelMax;
            }
        }

        public float RobotBodyPower
        {
            get {
                // Level 1 gives 0 and each further level adds 1, e.g. level 30 gives 29.
                return Level - 1;
            }
        }

        public int OSVer
        {
            get {
                return gamerRobotBody.OSVer;
            }
        }

        public CoreModuleStats GetCoreModuleStats (int slot)
        {
            CoreModule cm = gamerRobotBody.GetCoreModule (slot);
            if (cm != null) {
                return new CoreModuleStats (cm);
            }
            return null;
        }

        public int CoreModuleAssignment (int slot)
        {
            if (gamerRobotBody != null)
            {
                Dictionary<int, int> cmAssignList = gamerRobotBody.CoreModuleAssignment;
                // A slot without an entry gives 0, the same as having no robot.
                if (cmAssignList.ContainsKey(slot))
                {
                    return cmAssignList[slot];
                }
                return 0;
            }
            return 0;
        }


        public bool HasCoreModuleForSlot (int slot)
        {
            if (gamerRobotBody != null) {
                int cmId = CoreModuleAssignment (slot);
                // Id 0 means no assignment; otherwise the gamer must hold a positive count of that
                // module, keyed by the id as a string, and a missing key falls through to false.
                if (cmId == 0) {
                    return false;
                } else {
                    Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
                    if (gamer.CoreModules.ContainsKey (cmId.ToString ())) {
                        return gamer.CoreModules[cmId.ToString ()] > 0;
                    }
                }
            }
            return false;
        }

        public bool CanCraftCoreModuleForSlot (int slot)
        {
            if (gamerRobotBody != null) {
                int cmId = CoreModuleAssignment (slot);
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
                // The assigned id, 0 included, goes to Gamer.CanCraftCoreModule with a quantity of
                // 1, so the answer for an unassigned slot is left to that method.
                return gamer.CanCraftCoreModule (cmId, 1);
            }
            return false;
        }
    }
}
