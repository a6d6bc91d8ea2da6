/*
 * Turns failures into fail-text flyoffs. While executing, it listens to the participant's
 * skill-effect manager, if one exists, and to the participant's dodges, and queues the "_failText"
 * effect with the effect type as payload. Handlers are attached in OnStartExecution and removed in
 * OnStopExecution, and both handlers rely on a FlyoffQueueComponent being found on the
 * participant.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FailTextComponent : MonoBattleParticipantComponentBase
    {
        public const string FAIL_TEXT_FX = "_failText";

        private IBattleParticipant _participant;

        private ISkillEffectManager _skillEffectManager;
        private FlyoffQueueComponent _flyoffQueue;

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
            if (_skillEffectManager != null)
            {
                _skillEffectManager.SkillEffectFailed += HandleSkillEffectFailed;
            }

            _participant.Dodged += HandleDodge;
        }

        public override void OnStopExecution()
        {
            if (_skillEffectManager != null)
            {
                _skillEffectManager.SkillEffectFailed -= HandleSkillEffectFailed;
                _skillEffectManager = null;
            }
            _participant.Dodged -= HandleDodge;
            _flyoffQueue = null;
        }

        private void HandleSkillEffectFailed(ISkillEffect skillEffect)
        {
            _flyoffQueue.QueueFlyoff(FAIL_TEXT_FX, skillEffect.Type);
        }

        private void HandleDodge()
        {
            // A dodge has no skill effect to report, so it is shown as a failed attack-damage
            // effect.
            _flyoffQueue.QueueFlyoff(FAIL_TEXT_FX, SkillEffectType.AttackDamage);
        }
    }
}
