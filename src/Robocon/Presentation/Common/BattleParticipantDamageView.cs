/*
 * Prints the participant's damage dealt with thousands separators and no decimals, so 1234567
 * becomes 1,234,567 in English cultures.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantDamageView : BaseBattleParticipantView<Text>
    {
        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _uiComponent.text = string.Format("{0:n0}", model.Participant.DamageDealt);
        }
    }
}
