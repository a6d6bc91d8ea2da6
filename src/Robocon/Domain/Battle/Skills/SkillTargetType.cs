/*
 * Target scopes: None and Self come first, then allied kinds at 2 to 5 and enemy kinds at 6 to 9.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public enum SkillTargetType
    {
        None,
        Self,
        Ally,
        NearbyAllies,
        AreaAllies,
        AllAllies,
        Enemy,
        NearbyEnemies,
        AreaEnemies,
        AllEnemies
    }
}
