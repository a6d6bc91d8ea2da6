/*
 * Writes the gamer's current level into a Text using _format.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerLevelView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            // {0} receives CurrentLevel, so "Lv. {0}" with level 12 reads "Lv. 12".
            _uiComponent.text = string.Format( _format, model.Gamer.CurrentLevel );
        }
    }
}
