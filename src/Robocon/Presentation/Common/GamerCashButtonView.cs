/*
 * Enables the Button only while the gamer's cash purchases are below their maximum.
 */
using Button = UnityEngine.UI.Button;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerCashButtonView : BaseGamerView<Button> {
        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            // The comparison is strict, so at 5 of 5 purchases the button is disabled.
            _uiComponent.interactable = model.Gamer.CurrentCashPurchase < model.Gamer.MaxCashPurchase;
        }
    }
}
