/*
 * Moments at which a skill activates, numbered 0 for Manual through 12 for Death in declaration
 * order.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public enum SkillActivationType
    {
        Manual,
        Passive,
        TurnBegan,
        TurnEnded,
        PreAttacking,
        PostAttacking,
        PreAttacked,
        PostAttacked,
        TargetPreAttacking,
        TargetPostAttacking,
        TargetPreAttacked,
        TargetPostAttacked,
        Death
    }
}
