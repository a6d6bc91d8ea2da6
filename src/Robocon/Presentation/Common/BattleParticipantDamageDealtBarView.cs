/*
 * Shows the participant's damage dealt on a slider scaled to the MaxGroupDamage value that SetMax
 * gave the model.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantDamageDealtBarView : BaseBattleParticipantView<Slider>
    {
        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _uiComponent.maxValue = model.MaxGroupDamage;
            _uiComponent.value = model.Participant.DamageDealt;
        }
    }
}
