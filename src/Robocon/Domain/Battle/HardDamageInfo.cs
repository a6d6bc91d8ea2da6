/*
 * Damage record whose breakdown components all report zero and which never counts as a basic
 * attack, leaving only the settable source, target, hit, skill effect, base, total, affinity and
 * combo values.
 */
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle
{
    public class HardDamageInfo : IDamageInfo
    {
        public HardDamageInfo() { }
        public IBattleParticipant Source { get; set; }
        public IBattleParticipant Target { get; set; }
        public HitInfo HitInfo { get; set; }

        public ISkillEffect SkillEffect { get; set; }
        /// <summary>
        /// With these at zero, the IsCritical, IsAbsorbed and IsBlocked extensions always return
        /// false for this type.
        /// </summary>
        public float PhysicalDamage { get { return 0; } }
        public float PhysicalAbsorbedDamage { get { return 0; } }
        public float ElectricalDamage { get { return 0; } }
        public float ElectricalAbsorbedDamage { get { return 0; } }
        public float ThermalDamage { get { return 0; } }
        public float ThermalAbsorbedDamage { get { return 0; } }
        public float BlockedDamage { get { return 0; } }
        public float AbsorbedDamage { get { return 0; } }
        public float BaseDamage { get; set; }
        public float CriticalDamage { get { return 0; } }
        public float RandomDamage { get { return 0; } }
        public bool IsBasicAttack { get { return false; } }
        /// <summary>
        /// Set on its own and not computed from BaseDamage or the other parts; GetTotalDamage
        /// truncates it to an int.
        /// </summary>
        public float Damage { get; set; }
        public float AffinityDamage { get; set; }
        public float ComboDamage { get; set; }
        public RobotAffinity AttackerAffinity { get; set; }
        public float AffinityFavorability { get; set; }
    }
}
