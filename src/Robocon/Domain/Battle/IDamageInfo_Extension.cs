/*
 * Reads an IDamageInfo as flags and an integer total: each flag checks whether one damage
 * component or the affinity favorability is positive or negative, and the basic-attack check
 * compares the applied skill with the source's attack skill.
 */
namespace BridaFen.Robocon.Domain.Battle
{
    public static class IDamageInfo_Extension
    {
        public static int GetTotalDamage(this IDamageInfo self)
        {
            // The cast truncates toward zero, so 12.9 damage reports 12.
            return (int)self.Damage;
        }

        public static bool IsCritical(this IDamageInfo self)
        {
            return self.CriticalDamage > 0;
        }

        public static bool IsAbsorbed(this IDamageInfo self)
        {
            return self.AbsorbedDamage > 0;
        }

        public static bool IsBlocked(this IDamageInfo self)
        {
            return self.BlockedDamage > 0;
        }

        public static bool IsAdvantageous(this IDamageInfo self)
        {
            // Zero favorability counts as neither advantageous nor disadvantageous.
            return self.AffinityFavorability > 0f;
        }

        public static bool IsDisdvantageous(this IDamageInfo self)
        {
            return self.AffinityFavorability < 0f;
        }

        public static bool IsCombo(this IDamageInfo self)
        {
            return self.ComboDamage > 0f;
        }

        /// <summary>
        /// This Damage was attacked by Source's AttackSkill.
        /// </summary>
        public static bool IsBasicAttack(this IDamageInfo self)
        {
            // Any missing link yields false instead of throwing.
            if (self.Source == null || self.SkillEffect == null || self.SkillEffect.Skill == null)
                return false;

            return self.SkillEffect.Skill == self.Source.AttackSkill;
        }
    }
}
