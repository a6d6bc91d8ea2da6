/*
 * Shows a "COUNTER!" fly-off text over a battle participant each time it is countered. Setup
 * stores the participant. OnStartExecution fetches the participant's fly-off queue and subscribes
 * to Countered, and OnStopExecution unsubscribes. Setup must run before execution starts, and
 * execution should stop before Teardown clears the participant.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class SpecialEffectTextComponent : MonoBattleParticipantComponentBase
    {
        public const string SPECIAL_TEXT_FX = "_specialText";


        private IBattleParticipant _participant;
        private ISkillEffectManager _skillEffectManager;
        private FlyoffQueueComponent _flyoffQueue;

        public SpecialEffectTextComponent()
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

            // The handler is attached only for the execution window, and the matching unsubscribe
            // in OnStopExecution keeps a stopped component from queuing text.
            _participant.Countered += HandleCountered;
        }

        public override void OnStopExecution()
        {
            _participant.Countered -= HandleCountered;

            _flyoffQueue = null;
        }

        private void HandleCountered()
        {
            _flyoffQueue.QueueFlyoff(SPECIAL_TEXT_FX, "COUNTER!");
        }
    }
}
