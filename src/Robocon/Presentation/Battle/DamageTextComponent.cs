/*
 * Queues a flyoff effect on a battle participant each time it receives damage, keyed by one of
 * three names chosen by damage kind. Setup stores the participant. OnStartExecution subscribes to
 * damage and looks up the FlyoffQueueComponent, and OnStopExecution undoes both, so the handler
 * fires only between those two calls.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class DamageTextComponent : MonoBattleParticipantComponentBase
    {
        public const string DAMAGE_TEXT_FX = "_damageText";
        public const string CRIT_DAMAGE_TEXT_FX = "_critDamageText";
        public const string COMBOED_FX = "_comboAttacked";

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

        /// <summary>
        /// Each call adds another subscription, so starting twice without a stop in between queues
        /// two flyoffs per hit.
        /// </summary>
        public override void OnStartExecution()
        {
            _participant.DamageReceived += HandleDamageReceived;
            _flyoffQueue = _participant.GetComponent<FlyoffQueueComponent>();
        }

        public override void OnStopExecution()
        {
            _participant.DamageReceived -= HandleDamageReceived;
            _flyoffQueue = null;
        }

        private void HandleDamageReceived(IDamageInfo damage)
        {
            // Combo is checked first, so a hit that is both a combo and a critical shows only the
            // combo effect.
            if (damage.IsCombo())
            {
                _flyoffQueue.QueueFlyoff(COMBOED_FX, damage);
            }
            else if (damage.IsCritical())
            {
                _flyoffQueue.QueueFlyoff(CRIT_DAMAGE_TEXT_FX, damage);
            }
            else
            {
                _flyoffQueue.QueueFlyoff(DAMAGE_TEXT_FX, damage);
            }
        }
    }
}
