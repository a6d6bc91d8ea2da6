using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantSkillDeadPanelView : BaseBattleParticipantView {

        [SerializeField] GameObject[] _aliveView;
        [SerializeField] GameObject[] _deadView;

        bool _subscribed = false;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // The flag keeps repeated checks from adding the Died handler more than once.
            if (!_subscribed) {
                model.Died += HandleDied;
                _subscribed = true;
            }
            // Each check resets to the alive view; only the Died event switches to the dead view.
            GameObjectUtility.SetActive(_aliveView, true);
            GameObjectUtility.SetActive(_deadView, false);
        }

        private void OnDestroy()
        {
            // Died forwards to Participant, so unsubscribing needs a participant to exist.
            if (_subscribed && Model != null && Model.Participant != null) {
                Model.Died -= HandleDied;
            }
            _subscribed = false;
        }

        void HandleDied()
        {
            GameObjectUtility.SetActive(_aliveView, false);
            GameObjectUtility.SetActive(_deadView, true);
        }

    }
}
