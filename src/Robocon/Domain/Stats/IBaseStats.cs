namespace BridaFen.Robocon.Domain.Stats
{
    /// <summary>
    /// A value split over the three damage kinds, as an attack or a defense.
    /// </summary>
    public interface IBaseStats
    {
        float Physical { get; }

        float Thermal { get; }

        float Electrical { get; }
    }

    /// <summary>
    /// An attack: its damage split plus how often it can be made.
    /// </summary>
    public interface IAttackStats : IBaseStats
    {
        float RateOfAttack { get; }
    }

    /// <summary>
    /// An attack made from a distance with bullets.
    /// </summary>
    public interface IRangedAttack : IAttackStats
    {
        int Range { get; }

        float BulletSpeed { get; }
    }
}
