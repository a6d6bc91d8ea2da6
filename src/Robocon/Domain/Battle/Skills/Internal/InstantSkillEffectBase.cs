/*
 * Skill effects that act once: applying one expires it, then plays its apply visual on the target,
 * and refresh and turn-begin or turn-end calls throw InvalidOperationException.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.Skills.Internal {
    public abstract class InstantSkillEffectBase : SkillEffectBase {
        protected InstantSkillEffectBase(ISkill skill, SkillEffectModel model) : base(skill, model) {
        }

        protected InstantSkillEffectBase(InstantSkillEffectBase other) : base(other) {
        }

        protected override bool ApplyPrimitive(Action callback = null) {
            Expire();
            PlayFX("_apply", Target, callback);
            return true;
        }

        /// <summary>
        /// Sealed so that no subclass can make an instant effect refreshable or turn-driven.
        /// </summary>
        protected sealed override void RefreshPrimitive(ISkillEffect other, Action callback) {
            throw new InvalidOperationException();
        }

        public sealed override void OnTurnBegan() {
            throw new InvalidOperationException();
        }

        public sealed override void OnTurnEnded() {
            throw new InvalidOperationException();
        }
    }
}
