/*
 * Turns battle events on a participant into reaction animations. Damage carrying a damage-type
 * skill effect fires the damaged trigger, and a dodge fires one of two dodge triggers. Stun
 * effects start the stunned animation and hold a keep-stunned flag until the last stun is removed.
 * Setup subscribes to the participant and its skill effect manager, and Teardown unsubscribes from
 * the same objects. Without an animation component nothing is subscribed.
 */
using BridaFen.Robocon.Domain.Battle;
using System;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class SkillEffectReactionsHelper : MonoBattleParticipantComponentBase
    {
        [SerializeField]
        private string _leftDodgeTrigger = "DodgeRight";
        [SerializeField]
        private string _rightDodgeTrigger = "DodgeLeft";
        [SerializeField]
        private string _damagedTrigger = "Damaged";
        [SerializeField]
        private string _stunnedTrigger = "Stunned";
        [SerializeField]
        private string _stunnedKeepStatusFlag = "KeepStunnedStatus";

        private IBattleParticipant _participant;
        private IAnimationComponent _animationComponent;
        private ISkillEffectManager _skillEffectManager;
        private bool _subscribed;
        /// <summary>
        /// Counts the stun effects currently applied, so overlapping stuns start the animation once
        /// and clear the flag only after the last one goes.
        /// </summary>
        private int _stunSkillEffectCounter;

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;

            _animationComponent = _participant.GetComponent<IAnimationComponent>();
            if (_animationComponent == null) {
                // Returning here leaves _subscribed false, so Teardown skips all unsubscribing.
                return;
            }

            _skillEffectManager = _participant.GetComponent<ISkillEffectManager>();
            if (_skillEffectManager != null) {
                _skillEffectManager.SkillEffectApplied += SkillEffectApplied;
                _skillEffectManager.SkillEffectRemoved += SkillEffectRemoved;
            }

            _participant.DamageReceived += TriggerSkillDamageApplied;
            _participant.HealReceived += TriggerSkillHealApplied;
            _participant.Dodged += TriggerDodge;
            _subscribed = true;
        }

        private void SkillEffectApplied(ISkillEffect skillEffect)
        {
            if (skillEffect.Archetype is StunSkillEffect) {
                // Only the step from 0 to 1 triggers. For example, two stuns applied give 1 then
                // 2; removing them gives 1 (flag kept) then 0 (flag cleared).
                if (++_stunSkillEffectCounter == 1) {
                    TriggerStun();
                }
            }
        }

        private void SkillEffectRemoved(ISkillEffect skillEffect)
        {
            if (skillEffect.Archetype is StunSkillEffect) {
                if (--_stunSkillEffectCounter == 0) {
                    TriggerStunExpired();
                }
            }
        }

        public override void Teardown()
        {
            if (!_subscribed) {
                return;
            }

            // The manager kept from Setup: the participant's components are cleared before their
            // teardown, so a lookup here finds none.
            if (_skillEffectManager != null) {
                _skillEffectManager.SkillEffectApplied -= SkillEffectApplied;
                _skillEffectManager.SkillEffectRemoved -= SkillEffectRemoved;
            }

            _participant.DamageReceived -= TriggerSkillDamageApplied;
            _participant.HealReceived -= TriggerSkillHealApplied;
            _participant.Dodged -= TriggerDodge;
        }

        private void TriggerSkillDamageApplied(IDamageInfo damageInfo)
        {
            string animationTrigger = null;
            int? animationVariant = null;
            // With no skill effect, the trigger and variant stay null. Otherwise the variant is
            // always null and the trigger depends on the effect's flags.
            GetSkillReactionParameters(damageInfo.SkillEffect, ref animationTrigger, ref animationVariant);
            _animationComponent.TriggerNonBlockingAnimation(animationTrigger, animationVariant);
        }

        private void TriggerDodge()
        {
            // A Random.value below 0.05 picks the left-dodge trigger, so about one dodge in twenty
            // uses it and the rest use the right-dodge trigger.
            _animationComponent.TriggerNonBlockingAnimation(UnityEngine.Random.value < 0.05f ? _leftDodgeTrigger : _rightDodgeTrigger, null);
        }

        private void TriggerStun()
        {
            _animationComponent.TriggerNonBlockingAnimation(_stunnedTrigger, null);
            // The trigger starts the animation once; the bool stays true until the stun counter
            // returns to zero.
            _animationComponent.SetBoolParameter(_stunnedKeepStatusFlag, true);
        }

        private void TriggerStunExpired()
        {
            _animationComponent.SetBoolParameter(_stunnedKeepStatusFlag, false);
        }

        private void GetSkillReactionParameters(ISkillEffect skillEffect, ref string reactionAnimationTrigger, ref int? animationVariant)
        {
            if (skillEffect == null)
                return;

            animationVariant = null;
            reactionAnimationTrigger = GetReactionAnimationTrigger(skillEffect);
        }

        private string GetReactionAnimationTrigger(ISkillEffect skillEffect)
        {
            // Any of the four damage-kind flags selects the damaged trigger; an effect with none
            // of them yields null.
            if ((skillEffect.Flags & (SkillEffectFlags.Damage | SkillEffectFlags.PercentageDamage | SkillEffectFlags.DamageOverTime | SkillEffectFlags.AttackDamage)) != 0)
            {
                return _damagedTrigger;
            }
            return null;
        }

        private void TriggerSkillHealApplied(int healthApp)
        {
        }
    }
}
