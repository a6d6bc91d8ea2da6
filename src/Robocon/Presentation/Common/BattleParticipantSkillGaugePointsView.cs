/*
 * Writes the participant's current skill gauge through a configurable format once per check, with
 * no event subscription, so the text changes only when the view is rechecked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantSkillGaugePointsView : BaseBattleParticipantView<Text>
    {
        [SerializeField]
        string _format = "{0}";

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _uiComponent.text = string.Format(_format, model.Participant.SkillGauge);
        }
    }
}
