/*
 * Shows remaining health on a slider and follows the participant's RemainingHealthChanged event
 * directly.
 */
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantRemainingHealthBarView : BaseBattleParticipantView<Slider>
    {
        IBattleParticipant _refModel;

        bool subscribed = false;

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            // The subscribed flag and _refModel record the participant last hooked, so a recheck
            // unhooks it before hooking the current one and handlers never stack.
            if(subscribed)
            {
                subscribed = false;
                _refModel.RemainingHealthChanged -= HandleRemainingHealthChanged;
                _refModel = null;
            }
            _refModel = model.Participant;
            _refModel.RemainingHealthChanged += HandleRemainingHealthChanged;
            subscribed = true;
            HandleRemainingHealthChanged(model.RemainingHealth);
        }

        void HandleRemainingHealthChanged(int remainingHealth)
        {
            // The maximum is set before the value because the slider clamps the value to its
            // current range.
            _uiComponent.maxValue = Model.MaxHealth;
            _uiComponent.value = remainingHealth;
        }
    }
}
