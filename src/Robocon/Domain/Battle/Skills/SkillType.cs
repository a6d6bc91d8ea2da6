/*
 * Skill kinds; Attack is 1 here but 2 in TurnActionType.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public enum SkillType
    {
        None,
        Attack,
        NormalSkill,
        SuperSkill,
        PilotSkill
    }
}
