/*
 * Numeric values differ from SkillType: Attack is 2 here but 1 in SkillType.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public enum TurnActionType
    {
        None,
        Wait,
        Attack,
        NormalSkill,
        SuperSkill
    }
}
