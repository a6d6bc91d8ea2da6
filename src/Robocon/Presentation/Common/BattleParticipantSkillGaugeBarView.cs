using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantSkillGaugeBarView : BaseBattleParticipantView<Slider>
    {
        private bool _subscribed;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // Subscribes once only; later checks just refresh the bar from the current gauge.
            if (!_subscribed)
            {
                model.Participant.SkillGaugeChanged += HandleSkillGaugeChanged;
                _subscribed = true;
            }
            HandleSkillGaugeChanged(model.Participant.SkillGauge);
        }

        private void OnDestroy()
        {
            var participant = Model.Participant;
            if(participant != null)
            {
                participant.SkillGaugeChanged -= HandleSkillGaugeChanged;
            }
            _subscribed = false;
        }

        private void HandleSkillGaugeChanged(int gauge)
        {
            // An event can still arrive after the model was cleared, so it is ignored when there
            // is no participant.
            if(Model.IsEmpty)
            {
                return;
            }
            _uiComponent.maxValue = Model.Participant.MaxSkillGauge;
            _uiComponent.value = gauge;
        }
    }
}
