// Stand-in for the game server: robots, pilots, their skills, core modules and AI chips.
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json.Linq;
using ThriftMasterData;

namespace GameServer
{
    public partial class Api
    {
        /// <summary>An owned robot by its robot (body) id or its family id.</summary>
        GamerRobot OwnedRobot(int id)
        {
            var robot = G.RobotBodys.Values.FirstOrDefault(r => r.RobotBodyId == id);
            if (robot == null)
                G.RobotBodys.TryGetValue(id, out robot);
            if (robot == null)
                throw ApiException.NotFound("No robot " + id + " owned");
            return robot;
        }

        Robot MasterRobot(int id)
        {
            Robot robot;
            if (!Md.Robot.TryGetValue(id, out robot))
                throw ApiException.NotFound("No robot " + id);
            return robot;
        }

        JToken RobotUnlock(Request req)
        {
            var robot = MasterRobot(req.Int("robot_id"));
            if (robot.EnemyOnly)
                throw ApiException.NotAllowed("Robot " + robot.Id + " can't be built");
            if (G.RobotBodys.ContainsKey(robot.FamilyId))
                throw ApiException.NotAllowed("Robot family " + robot.FamilyId + " is owned already");
            Player.Take(G.RobotModules, robot.ReqModule, robot.BuildModuleCount, "robot module");
            P.AddRobot(robot);
            return new JObject();
        }

        JToken RobotUpgrade(Request req)
        {
            var owned = OwnedRobot(req.Int("robot_id"));
            var robot = MasterRobot(owned.RobotBodyId);
            Robot next;
            if (robot.UpgradeInto == 0 || !Md.Robot.TryGetValue(robot.UpgradeInto, out next))
                throw ApiException.NotAllowed("Robot " + robot.Id + " is at its top grade");
            Player.Take(G.RobotModules, robot.ReqModule, robot.UpgradeModuleCount, "robot module");
            P.Pay(Const.PaymentType.SoftCurrency, Ids.Cash, robot.NextGradeCost);
            owned.RobotBodyId = next.Id;
            owned.BaseHP = next.Hp;
            return new JObject();
        }

        /// <summary>The next core (OS) version: every core slot filled, the version's cost paid; the new version's slots start empty.</summary>
        JToken RobotUpgradeOS(Request req)
        {
            var owned = OwnedRobot(req.Int("robot_id"));
            var robot = MasterRobot(owned.RobotBodyId);
            CoreVersion next;
            if (!Md.CoreVersion.TryGetValue(owned.OSVer + 1, out next))
                throw ApiException.NotAllowed("Robot " + robot.Id + " is at its top core version");
            int slots = Md.CoreModuleAssignment.Count(a => a.FamilyId == robot.FamilyId && a.CoreVer == owned.OSVer);
            if (owned.CoreModuleIds == null || owned.CoreModuleIds.Length < slots || owned.CoreModuleIds.Take(slots).Any(id => id == 0))
                throw ApiException.NotAllowed("Every core module slot must be filled first");
            P.Pay(Const.PaymentType.SoftCurrency, Ids.Cash, next.Cost);
            owned.OSVer++;
            owned.CoreModuleIds = new int[Md.CoreModuleAssignment.Count(a => a.FamilyId == robot.FamilyId && a.CoreVer == owned.OSVer)];
            return new JObject();
        }

        /// <summary>XP items: each gives its Value in robot XP.</summary>
        JToken RobotUseConsumable(Request req)
        {
            var owned = OwnedRobot(req.Int("robot_id"));
            int itemId = req.Int("consumable_id");
            int quantity = req.IntOr("quantity", 1);
            if (quantity <= 0)
                throw ApiException.BadRequest("Quantity must be positive");
            Item item;
            if (!Md.Item.TryGetValue(itemId, out item) || item.Type != "XP boost")
                throw ApiException.NotFound("No XP item " + itemId);
            if (P.ItemCount(itemId) < quantity)
                throw ApiException.NotAllowed(string.Format("Has {0} of item {1}", P.ItemCount(itemId), itemId));
            if (owned.Xp >= P.RobotXpCap)
                throw ApiException.LimitReached("The robot is at its level cap");
            P.AddItem(itemId, -quantity);
            P.AddRobotXp(G.RobotBodys.First(r => r.Value == owned).Key, (long)(item.Value * quantity));
            return new JObject();
        }

        /// <summary>The next level of a skill's level pattern: needs its required level (the robot's level, or the pilot's grade, as the game's Gamer.IsPilotSkillUpgradableIgnoreCash asks), its cash cost and a skill point.</summary>
        void LevelUp(int pattern, int level, int unitLevel, Action raise)
        {
            var next = Md.SkillLevel.FirstOrDefault(l => l.PatternId == pattern && l.Level == level + 1);
            if (next == null)
                throw ApiException.NotAllowed("The skill is at its top level");
            if (next.ReqLevel > unitLevel)
                throw ApiException.NotAllowed(string.Format("Level {0} is needed", next.ReqLevel));
            P.Pay(Const.PaymentType.SoftCurrency, Ids.Cash, next.Cost);
            P.SpendSkillPoints(1);
            raise();
            P.CountMission(Ids.MissionSkillLevelUp, 0, 1);
        }

        JToken RobotSkillLevelUp(Request req)
        {
            var owned = OwnedRobot(req.Int("robotId"));
            int slot = req.Int("slot");
            GamerRobotSkill skill;
            if (owned.Skills == null || !owned.Skills.TryGetValue(slot, out skill))
                throw ApiException.NotFound("No skill in slot " + slot);
            RobotSkill master;
            if (!Md.RobotSkill.TryGetValue(skill.SkillId, out master))
                throw ApiException.NotFound("No robot skill " + skill.SkillId);
            if (master.ReqCoreVer > owned.OSVer)
                throw ApiException.NotAllowed("The skill needs core version " + master.ReqCoreVer);
            LevelUp(master.LevelPattern, skill.Level, P.RobotLevelOf(owned.Xp), () => skill.Level++);
            return new JObject();
        }

        Pilot MasterPilot(int id)
        {
            Pilot pilot;
            if (!Md.Pilot.TryGetValue(id, out pilot))
                throw ApiException.NotFound("No pilot " + id);
            return pilot;
        }

        GamerPilot OwnedPilot(int id)
        {
            var pilot = MasterPilot(id);
            GamerPilot owned;
            if (!G.Pilots.TryGetValue(pilot.FamilyId, out owned) || owned.PilotId != id)
                throw ApiException.NotFound("No pilot " + id + " owned");
            return owned;
        }

        JToken PilotUnlock(Request req)
        {
            var pilot = MasterPilot(req.Int("pilotId"));
            if (G.Pilots.ContainsKey(pilot.FamilyId))
                throw ApiException.NotAllowed("Pilot family " + pilot.FamilyId + " is owned already");
            Player.Take(G.PilotModules, pilot.ReqModule, pilot.BuildModuleCount, "pilot module");
            P.AddPilot(pilot);
            return new JObject();
        }

        JToken PilotUpgrade(Request req)
        {
            var owned = OwnedPilot(req.Int("pilotId"));
            var pilot = MasterPilot(owned.PilotId);
            Pilot next;
            if (pilot.UpgradeInto == 0 || !Md.Pilot.TryGetValue(pilot.UpgradeInto, out next))
                throw ApiException.NotAllowed("Pilot " + pilot.Id + " is at its top grade");
            Player.Take(G.PilotModules, pilot.ReqModule, pilot.UpgradeModuleCount, "pilot module");
            P.Pay(Const.PaymentType.SoftCurrency, Ids.Cash, pilot.NextGradeCost);
            owned.PilotId = next.Id;
            foreach (var skill in Md.PilotSkill.Values.Where(s => s.FamilyId == next.FamilyId && s.ReqGrade <= next.Grade))
            {
                if (!owned.Skills.ContainsKey(skill.Slot.ToString()))
                    owned.Skills[skill.Slot.ToString()] = new GamerPilotSkill { SkillId = skill.Id, Level = 1 };
            }
            return new JObject();
        }

        JToken PilotSkillLevelUp(Request req)
        {
            var owned = OwnedPilot(req.Int("pilotId"));
            var slot = req.Str("slot");
            GamerPilotSkill skill;
            if (slot == null || owned.Skills == null || !owned.Skills.TryGetValue(slot, out skill))
                throw ApiException.NotFound("No skill in slot " + slot);
            PilotSkill master;
            if (!Md.PilotSkill.TryGetValue(skill.SkillId, out master))
                throw ApiException.NotFound("No pilot skill " + skill.SkillId);
            LevelUp(master.LevelPattern, skill.Level, MasterPilot(owned.PilotId).Grade, () => skill.Level++);
            return new JObject();
        }

        /// <summary>Puts an owned core module in the slot that the family's assignment for its core version names for it.</summary>
        JToken CoreModuleEquip(Request req)
        {
            int moduleId = req.Int("module_id");
            int family = req.Int("robot_family_id");
            int slot = req.Int("slot");
            GamerRobot owned;
            if (!G.RobotBodys.TryGetValue(family, out owned))
                throw ApiException.NotFound("No robot of family " + family + " owned");
            var assignment = Md.CoreModuleAssignment.FirstOrDefault(a => a.FamilyId == family && a.CoreVer == owned.OSVer && a.Slot == slot);
            if (assignment == null || assignment.CoreModule != moduleId)
                throw ApiException.NotAllowed(string.Format("Core module {0} doesn't go in slot {1}", moduleId, slot));
            CoreModule module;
            if (!Md.CoreModule.TryGetValue(moduleId, out module))
                throw ApiException.NotFound("No core module " + moduleId);
            if (module.MinRobotLevel > P.RobotLevelOf(owned.Xp))
                throw ApiException.NotAllowed("The robot needs level " + module.MinRobotLevel);
            if (owned.CoreModuleIds == null || slot < 1 || slot > owned.CoreModuleIds.Length)
                throw ApiException.BadRequest("No slot " + slot);
            if (owned.CoreModuleIds[slot - 1] != 0)
                throw ApiException.NotAllowed("Slot " + slot + " is filled");
            Player.Take(G.CoreModules, moduleId, 1, "core module");
            owned.CoreModuleIds[slot - 1] = moduleId;
            return new JObject();
        }

        /// <summary>Makes a craftable core module from one of each of its source modules and its cash cost.</summary>
        JToken CoreModuleCraft(Request req)
        {
            int moduleId = req.Int("module_id");
            CoreModule module;
            if (!Md.CoreModule.TryGetValue(moduleId, out module))
                throw ApiException.NotFound("No core module " + moduleId);
            if (!module.IsCraftable)
                throw ApiException.NotAllowed("Core module " + moduleId + " can't be crafted");
            foreach (var source in module.SourceCoreModules ?? new List<int>())
                Player.Take(G.CoreModules, source, 1, "core module");
            if (module.SourceCoreSubmodule != 0)
                Player.Take(G.CoreSubModules, module.SourceCoreSubmodule, 1, "core submodule");
            P.Pay(Const.PaymentType.SoftCurrency, Ids.Cash, module.Cost);
            P.Grant((int)Const.ProductType.CoreModule, moduleId, Math.Max(1, module.Amount));
            return new JObject();
        }

        GamerRobot RobotOfFamily(int family)
        {
            GamerRobot owned;
            if (!G.RobotBodys.TryGetValue(family, out owned))
                throw ApiException.NotFound("No robot of family " + family + " owned");
            return owned;
        }

        static void AddCount(Dictionary<string, int> table, int id, int quantity)
        {
            table[id.ToString()] = Player.Count(table, id) + quantity;
        }

        /// <summary>Fits an owned AI chip to a robot; the chip it had goes back to the stock.</summary>
        JToken AiEquip(Request req)
        {
            int aiId = req.Int("ai_id");
            var owned = RobotOfFamily(req.Int("robot_family_id"));
            if (!Md.AIChip.ContainsKey(aiId))
                throw ApiException.NotFound("No AI chip " + aiId);
            Player.Take(G.Ais, aiId, 1, "AI chip");
            if (owned.AiId != 0)
                AddCount(G.Ais, owned.AiId, 1);
            owned.AiId = aiId;
            return new JObject();
        }

        JToken AiUnequip(Request req)
        {
            var owned = RobotOfFamily(req.Int("robot_family_id"));
            if (owned.AiId == 0)
                throw ApiException.NotAllowed("The robot has no AI chip");
            AddCount(G.Ais, owned.AiId, 1);
            owned.AiId = 0;
            return new JObject();
        }
    }
}
