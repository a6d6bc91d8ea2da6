/*
 * Writes the participant's level from its stats as text, once per check.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantLevelView : BaseBattleParticipantView<Text>
    {
        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _uiComponent.text = string.Format("{0}", model.Participant.Stats.Level);
        }
    }
}
