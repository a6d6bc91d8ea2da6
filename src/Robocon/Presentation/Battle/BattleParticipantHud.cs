/*
 * Binds a HUD's participant and robot body models to a participant and hides the HUD when that
 * participant dies.
 */
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class BattleParticipantHud : MonoBehaviour
    {
        [SerializeField]
        private BattleParticipantModel _participantReference;
        [SerializeField]
        private RobotBodyModel _participantBodyReference;

        public void Setup(IBattleParticipant participant)
        {
            _participantReference.SetModel(participant);
            // Since Hud is not observable, we need init manually
            _participantBodyReference.SetModel(participant.Robot);

            // Setup adds one Died handler each time it is called.
            participant.Died += HandleDied;
        }

        private void HandleDied()
        {
            // Deactivating the whole object hides all of the HUD's children as well.
            gameObject.SetActive(false);
        }
    }
}
