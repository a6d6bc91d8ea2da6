/*
 * Range kinds; Other is 0, so it is the default value.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public enum SkillRangeType
    {
        Other,
        Melee,
        Ranged
    }
}
