/*
 * Tints the bound Graphic with the player colour when the participant is a player robot and with
 * the enemy colour otherwise, setting it once per check rather than on later events.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantColorView : BaseBattleParticipantView<Graphic>
    {
        [SerializeField]
        private Color _enemyColor;

        [SerializeField]
        private Color _playerColor;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            if (model.Participant.IsPlayerRobot)
            {
                _uiComponent.color = _playerColor;
            }
            else
            {
                _uiComponent.color = _enemyColor;
            }
        }
    }
}
