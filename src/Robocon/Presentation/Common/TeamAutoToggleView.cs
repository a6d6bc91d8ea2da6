/*
 * Binds a Toggle to a team's auto-play flag in both directions: model changes update the toggle,
 * and SetAuto writes a value back to the model.
 */
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class TeamAutoToggleView : BaseTeamView<Toggle>
    {
        protected override void OnAllChecked(TeamModel model)
        {
            // Removing the handler first keeps a single subscription even when OnAllChecked runs
            // again for the same model. The direct call then syncs the toggle at once.
            model.UseAutoChanged -= this.HandleUseAutoChanged;
            model.UseAutoChanged += this.HandleUseAutoChanged;
            this.HandleUseAutoChanged(model.UseAuto);

            this._uiComponent.gameObject.SetActive(model.UseAutoEnabled);
            this._uiComponent.interactable = model.UseAutoInteractable;
        }

        void HandleUseAutoChanged(bool useAuto)
        {
            this._uiComponent.isOn = useAuto;
        }

        public void SetAuto(bool useAuto)
        {
            this._model.UseAuto = useAuto;
        }
    }
}
