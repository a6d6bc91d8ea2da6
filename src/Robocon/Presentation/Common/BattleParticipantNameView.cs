/*
 * Shows the participant's name in upper case, optionally made possessive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantNameView : BaseBattleParticipantView<Text> {

        [SerializeField]
        [Tooltip("e.g. \"Bruce\" would become \"Bruce's\"")]
        bool _usePossessive;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            var rawText = model.Participant.Stats.Name.ToUpper();
            if (_usePossessive && rawText.Length > 0) {
                // Upper-casing first lets the 'S' test cover both cases, so BRUCE becomes BRUCE'S
                // and JAMES becomes JAMES', while an empty name skips this step.
                rawText = string.Format("{0}'{1}", rawText, rawText [rawText.Length - 1] != 'S' ? "S" : string.Empty);
            }
			_uiComponent.text = rawText;
        }
    }
}
