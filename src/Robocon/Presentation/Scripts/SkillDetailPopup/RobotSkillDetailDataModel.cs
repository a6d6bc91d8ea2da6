/*
 * Bundles a gamer robot, a robot skill and whether that skill can be upgraded, all set once
 * through the constructor, as data for the skill detail popup.
 */
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup
{
    public class RobotSkillDetailDataModel
    {
        public GamerRobot Robot;
        public GamerRobotSkill Skill;
        public bool CanUpgrade;

        public RobotSkillDetailDataModel(GamerRobot robot, GamerRobotSkill skill, bool canUpgrade)
        {
            Robot = robot;
            Skill = skill;
            CanUpgrade = canUpgrade;
        }
    }
}
