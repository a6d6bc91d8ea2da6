/*
 * Writes MaxSkillPointPurchase from the bound VIP level into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class VIPLevelMaxSkillPointsPerDayView : BaseVIPLevelView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format = "{0}";

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( VIPLevelModel model ) {
            // Level is non-null here because the base check rejects null levels. With the default
            // "{0}", a value of 3 shows "3".
            _uiComponent.text = string.Format( _format, model.Level.MaxSkillPointPurchase );
        }
    }
}
