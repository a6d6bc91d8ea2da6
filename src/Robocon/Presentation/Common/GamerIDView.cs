/*
 * Shows a gamer id in a Text. The id comes from the GamerModel when the model arrives, and until
 * then it is polled each frame from the LCD SDK's current user.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

using LCD;
using LCD.User;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerIDView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        /// <summary>
        /// Whichever source writes the text first sets this flag, and once it is true Update stops
        /// polling.
        /// </summary>
        private bool _gotId;
        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked(GamerModel model) {
            // This runs whatever _gotId holds, so an id from the model replaces one shown from the
            // SDK.
            _uiComponent.text = string.Format(_format, model.Gamer.Id);
            _gotId = true;
        }

        public void Update() {
            // Polling continues every frame while the SDK reports no current user.
            if (!_gotId) {
                User user = LCDSDK.GetCurrentUser();
                if (user != null) {
                    _uiComponent.text = string.Format(_format, user.userId);
                    _gotId = true;
                }
            }
        }

    }
}
