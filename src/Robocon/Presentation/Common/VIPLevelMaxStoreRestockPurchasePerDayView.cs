/*
 * Writes MaxShopRestock from the bound VIP level into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class VIPLevelMaxStoreRestockPurchasePerDayView : BaseVIPLevelView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format = "{0}";

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( VIPLevelModel model ) {
            // The base check has already ruled out a null Level. The default "{0}" prints the
            // restock count as is.
            _uiComponent.text = string.Format( _format, model.Level.MaxShopRestock );
        }
    }
}
