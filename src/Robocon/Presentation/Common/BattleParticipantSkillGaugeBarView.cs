/*
 * Shows the participant's skill gauge on a slider, setting it on every check and again whenever
 * the participant raises SkillGaugeChanged; OnDestroy removes the handler.
 */
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantSkillGaugeBarView : BaseBattleParticipantView<Slider>
    {
        private IBattleParticipant _subscribedParticipant;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // Subscribes once per participant; later checks just refresh the bar from the current gauge.
            if (_subscribedParticipant != model.Participant)
            {
                if (_subscribedParticipant != null)
                {
                    _subscribedParticipant.SkillGaugeChanged -= HandleSkillGaugeChanged;
                }
                _subscribedParticipant = model.Participant;
                _subscribedParticipant.SkillGaugeChanged += HandleSkillGaugeChanged;
            }
            HandleSkillGaugeChanged(model.Participant.SkillGauge);
        }

        private void OnDestroy()
        {
            if(_subscribedParticipant != null)
            {
                _subscribedParticipant.SkillGaugeChanged -= HandleSkillGaugeChanged;
            }
            _subscribedParticipant = null;
        }

        private void HandleSkillGaugeChanged(int gauge)
        {
            // A gauge event that arrives after the model was cleared is ignored, because reading
            // Participant would then throw.
            if(Model.IsEmpty)
            {
                return;
            }
            // The maximum goes first because the slider clamps its value: with a maximum of 100, a
            // gauge of 150 set before the maximum is raised to 200 would stick at 100.
            _uiComponent.maxValue = Model.Participant.MaxSkillGauge;
            _uiComponent.value = gauge;
        }
    }
}
