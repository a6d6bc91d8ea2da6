/*
 * Writes the remaining and the maximum cash purchase counts into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerCashChanceView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            // {0} is the remaining count and {1} the maximum. With a maximum of 5 and 2 already
            // used, the arguments are 3 and 5.
            _uiComponent.text = string.Format( _format, model.Gamer.MaxCashPurchase - model.Gamer.CurrentCashPurchase, model.Gamer.MaxCashPurchase );
        }
    }
}
