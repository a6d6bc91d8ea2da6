/*
 * Writes MaxEnergyPurchase from the bound VIP level into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class VIPLevelMaxEnergyPurchasePerDayView : BaseVIPLevelView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format = "{0}";

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( VIPLevelModel model ) {
            // The base check guarantees a non-null Level. The default "{0}" shows the bare number,
            // such as "5".
            _uiComponent.text = string.Format( _format, model.Level.MaxEnergyPurchase );
        }
    }
}
