/*
 * Each time the participant receives healing, queues a "_healText" flyoff carrying the healed
 * amount. It subscribes in OnStartExecution and unsubscribes in OnStopExecution, and it shows the
 * text through the participant's FlyoffQueueComponent.
 */
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class HealTextComponent : MonoBattleParticipantComponentBase
    {
        public const string HEAL_TEXT_FX = "_healText";

        private IBattleParticipant _participant;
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
            _participant.HealReceived += HandleHealReceived;
            _flyoffQueue = _participant.GetComponent<FlyoffQueueComponent>();
        }

        public override void OnStopExecution()
        {
            _participant.HealReceived -= HandleHealReceived;
            _flyoffQueue = null;
        }

        private void HandleHealReceived(int heal)
        {
            // The int heal value is boxed as the flyoff payload.
            _flyoffQueue.QueueFlyoff(HEAL_TEXT_FX, heal);
        }
    }
}
