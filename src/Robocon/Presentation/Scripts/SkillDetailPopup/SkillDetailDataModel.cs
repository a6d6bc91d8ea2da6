/*
 * Pairs a gamer's robot with one of its skills as plain public fields.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.SkillDetailpopup
{
    public class SkillDetailDataModel
    {
        public GamerRobot Robot;

        public GamerRobotSkill Skill;
    }
}
