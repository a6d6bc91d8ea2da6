/*
 * Writes MaxEnergyPurchase from the bound VIP level into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class VIPLevelMaxArenaEnergyPurchasePerDayView : BaseVIPLevelView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format = "{0}";

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( VIPLevelModel model ) {
            // The base check rejects a null Level, so Level can be read directly here. The default
            // "{0}" shows the number alone.
            _uiComponent.text = string.Format( _format, model.Level.MaxEnergyPurchase );
        }
    }
}
