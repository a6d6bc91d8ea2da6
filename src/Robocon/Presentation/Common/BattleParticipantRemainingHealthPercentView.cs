/*
 * Shows remaining health as a percentage of maximum health, refreshed from the participant's
 * RemainingHealthChanged event, with the same unhook-then-hook handling on each check.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantRemainingHealthPercentView : BaseBattleParticipantView<Text>
    {
        IBattleParticipant _refModel;

        bool subscribed = false;

        [SerializeField]
        private string _format = "{0}%";

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            if (subscribed)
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
			// For example, 750 out of 1000 gives 75 and prints as 75%. When MaxHealth is 0, the
			// float division returns Infinity or NaN instead of throwing.
			_uiComponent.text = string.Format(_format, remainingHealth * 1f / (Model.MaxHealth*1f) * 100f);
        }
    }
}
