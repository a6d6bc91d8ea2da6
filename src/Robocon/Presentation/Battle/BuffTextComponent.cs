/*
 * Turns a participant's stat changes into queued buff-text flyoffs. Setup stores the participant.
 * Starting execution looks up its flyoff queue and subscribes to stat changes, and stopping
 * unsubscribes and drops the queue. Expired changes, and participants without a queue, produce no
 * flyoff.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    using Robocon.Domain.Battle;
    using Robocon.Domain.Battle.Stats;

    public class BuffTextComponent : MonoBattleParticipantComponentBase
    {
        public const string BUFF_TEXT_FX = "_buffText";

        IBattleParticipant _participant;
        Robocon.Domain.Battle.Skills.ISkillEffectManager _skillEffectManager;

        FlyoffQueueComponent _flyoffQueue;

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
            if (_flyoffQueue == null)
            {
                // Not an issue, many participants don't have a health bar
            }
            // Paired with the removal in OnStopExecution; this must run after Setup and before
            // Teardown, which nulls the participant.
            _participant.Stats.Changed += HandleStatsChanged;
        }

        public override void OnStopExecution()
        {
            _participant.Stats.Changed -= HandleStatsChanged;
            _flyoffQueue = null;
        }


        void HandleStatsChanged(StatChange statChange)
        {
            if (!statChange.isExpiration && _flyoffQueue != null)
            {
                _flyoffQueue.QueueFlyoff(BUFF_TEXT_FX, statChange);
            }
        }
    }
}
