/*
 * Writes how many VIP points the gamer still needs to reach the next level, and deactivates the
 * Text's GameObject at the top level.
 */
using Text = UnityEngine.UI.Text;

using BridaFen.Robocon.Domain.Model;

using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerVIPPointForNextLevelView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            int lv; long startPoint, nextPoint;
            VIPLevel_Extensions.GetLevelFromPoints( model.Gamer.VipPoints, out lv, out startPoint, out nextPoint );

            // A next point of -1 marks the top level. Deactivating here does not return, so the
            // text below is still written.
            if( nextPoint == -1 ) {
                _uiComponent.gameObject.SetActive( false );
            }

            if( _format != null ) {
                // {0} is the gap to the next threshold, so a threshold of 3000 with 1800 points
                // gives 1200.
                _uiComponent.text = string.Format( _format, nextPoint - model.Gamer.VipPoints );
            }
        }
    }
}
