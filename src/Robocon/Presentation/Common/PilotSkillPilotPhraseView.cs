/*
 * Shows the skill's pilot phrase in upper case; a null phrase formats to empty text.
 */
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotSkillPilotPhraseView : BasePilotSkillView<Text>
    {
        protected override void OnAllChecked(PilotSkillModel model)
        {
            _uiComponent.text = string.Format("{0}", model.PilotSkill.PilotPhrase).ToUpper();
        }
    }
}
