/*
 * Turns status effects applied to a battle participant into fly-off text. When execution starts,
 * it looks up the participant's fly-off queue and skill effect manager and listens for
 * SkillEffectApplied. Stopping execution removes that listener. Setup must come before
 * OnStartExecution because both lookups go through the stored participant.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class StatusEffectTextComponent : MonoBattleParticipantComponentBase
    {
        public const string STATUS_TEXT_FX = "_statusText";
        

        private IBattleParticipant _participant;
        private ISkillEffectManager _skillEffectManager;
        private FlyoffQueueComponent _flyoffQueue;

        public StatusEffectTextComponent()
        {
        }

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
        }

        public override void Teardown()
        {
            _participant = null;
        }

        public override void OnStartExecution()
        {
            _flyoffQueue = _participant.GetComponent<FlyoffQueueComponent>();

            _skillEffectManager = _participant.GetComponent<ISkillEffectManager>();
            // A participant without a skill effect manager simply gets no status text. The early
            // return leaves _skillEffectManager null, which OnStopExecution checks before
            // unsubscribing.
            if (_skillEffectManager == null)
            {
                return;
            }

            _skillEffectManager.SkillEffectApplied += HandleSkillEffectApplied;
        }

        public override void OnStopExecution()
        {
            if (_skillEffectManager != null)
            {
                _skillEffectManager.SkillEffectApplied -= HandleSkillEffectApplied;
                _skillEffectManager = null;
            }

            _flyoffQueue = null;
        }

        private void HandleSkillEffectApplied(ISkillEffect skillEffect)
        {
            // Only these four types produce text, passed as the enum value under the status key.
            // Every other effect type falls through with nothing queued.
            switch (skillEffect.Type)
            {
                case SkillEffectType.Stun:
                case SkillEffectType.Silence:
                case SkillEffectType.HealBlock:
                case SkillEffectType.Charm:
                    _flyoffQueue.QueueFlyoff(STATUS_TEXT_FX, skillEffect.Type);
                    break;
            }
        }
    }
}
