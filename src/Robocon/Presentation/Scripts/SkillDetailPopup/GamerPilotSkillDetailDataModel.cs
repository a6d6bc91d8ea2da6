/*
 * Bundles a gamer pilot, a pilot skill and whether that skill can be upgraded, all set once
 * through the constructor, as data for the skill detail popup.
 */
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup
{
    public class GamerPilotSkillDetailDataModel
    {
        public GamerPilot Pilot;
        public GamerPilotSkill Skill;
        public bool CanUpgrade;

        public GamerPilotSkillDetailDataModel(GamerPilot pilot, GamerPilotSkill skill, bool canUpgrade)
        {
            Pilot = pilot;
            Skill = skill;
            CanUpgrade = canUpgrade;
        }
    }
}
