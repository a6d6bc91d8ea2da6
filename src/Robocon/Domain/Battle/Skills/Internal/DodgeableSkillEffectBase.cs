/*
 * Instant skill effects that the target can dodge: each application first rolls against the
 * simulation's skill hit chance, and only a hit that lands plays the apply visual.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills.Internal {
    public abstract class DodgeableSkillEffectBase : InstantSkillEffectBase {
        protected DodgeableSkillEffectBase(ISkill skill, SkillEffectModel model) : base(skill, model) {
        }

        protected DodgeableSkillEffectBase(InstantSkillEffectBase other) : base(other) {
        }

        protected override bool ApplyPrimitive(System.Action callback) {
            // A dodge returns false without playing the visual or passing on the callback.
            if (CheckDodge()) {
                return false;
            }
            PlayFX("_apply", Target, callback);
            return true;
        }

        protected bool CheckDodge() {
            float chance = CalculateChanceToHit(Simulation, Source, Target);
            return !Simulation.DamageCalculator.CheckChance(chance, true);
        }

        /// <summary>
        /// Subclasses may override the chance that CheckDodge rolls against.
        /// </summary>
        public override float CalculateChanceToHit(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target) {
            return simulation.DamageCalculator.DetermineSkillHitChance(source, target);
        }
    }
}
