/*
 * Switches between an alive group and a dead group of objects for the bound participant, driven by
 * the participant's Died event.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantSkillDeadPanelView : BaseBattleParticipantView {

        [SerializeField] GameObject[] _aliveView;
        [SerializeField] GameObject[] _deadView;

        Domain.Battle.IBattleParticipant _subscribedParticipant;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // Died is handled once per participant, however often the view is checked.
            if (_subscribedParticipant != model.Participant) {
                if (_subscribedParticipant != null) {
                    _subscribedParticipant.Died -= HandleDied;
                }
                _subscribedParticipant = model.Participant;
                _subscribedParticipant.Died += HandleDied;
            }
            // Every check resets the view to the alive objects, and only a Died event raised
            // afterwards shows the dead ones.
            GameObjectUtility.SetActive(_aliveView, true);
            GameObjectUtility.SetActive(_deadView, false);
        }

        private void OnDestroy()
        {
            // Unhooking on destroy stops the participant from calling back into a destroyed view.
            if (_subscribedParticipant != null) {
                _subscribedParticipant.Died -= HandleDied;
            }
            _subscribedParticipant = null;
        }

        void HandleDied()
        {
            GameObjectUtility.SetActive(_aliveView, false);
            GameObjectUtility.SetActive(_deadView, true);
        }

    }
}
