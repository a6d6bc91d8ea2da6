/*
 * Tints the Graphic with the colour at the participant's TeamID index, where 0 is green and 1 is
 * red by default, and any other ID throws an IndexOutOfRangeException.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantTeamColorView : BaseBattleParticipantView<Graphic>
    {
        [SerializeField]
        Color[] _teamColors = {Color.green, Color.red};

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _uiComponent.color = _teamColors[model.Participant.TeamID];
        }
    }
}
