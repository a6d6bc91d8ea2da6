using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// One hit of damage and how it was made up: each part is the share of Damage due to one
    /// factor.
    /// </summary>
    public interface IDamageInfo
    {
        IBattleParticipant Source { get; }

        IBattleParticipant Target { get; }

        HitInfo HitInfo { get; }

        /// <summary>
        /// Null for damage that no skill effect dealt.
        /// </summary>
        ISkillEffect SkillEffect { get; }

        float Damage { get; }

        float BaseDamage { get; }

        float BlockedDamage { get; }

        float AbsorbedDamage { get; }

        float CriticalDamage { get; }

        float RandomDamage { get; }

        float ComboDamage { get; }

        float AffinityDamage { get; }

        /// <summary>
        /// The affinity multiplier: above 1 is favourable to the attacker.
        /// </summary>
        float AffinityFavorability { get; }
    }
}
