namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Kind of projectile a skill fires, as numbered in master data; None fires no projectile.
    /// </summary>
    public enum ProjectileType
    {
        None,
        Invalid,
        Bullet,
        Swipe
    }
}
