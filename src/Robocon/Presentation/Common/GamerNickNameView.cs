/*
 * Writes the gamer's nickname into a Text.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerNickNameView : BaseGamerView<Text> {
        /// <summary>
        /// The format defaults to "{0}", which shows the nickname unchanged. A format from the
        /// Inspector can wrap it, such as "Hi {0}".
        /// </summary>
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format = "{0}";

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            _uiComponent.text = string.Format( _format, model.Gamer.Nickname );
        }
    }
}
