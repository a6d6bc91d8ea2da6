/*
 * Shows the notification master's name in a Text, reformatted: underscores become spaces, the
 * result is upper-cased, then inserted into the inspector _format string.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Notifications {
    public class NotificationNameView : BaseNotificationView<Text>{

        // ====================================================================
        // Inspector

        [UnityEngine.SerializeField]
        private string _format = "{0}";
        
        // ====================================================================
        // inherit
        protected override void OnAllChecked(NotificationModel model) {
            ThriftMasterData.Notification master = model.Notification.Master;
            if(master == null) {
                return;
            }
            _uiComponent.text = string.Format(_format, GetPseudoName(master.Name));
        }

        /// <summary>
        /// Example: "daily_reward" becomes "DAILY REWARD", and with the default format "{0}" that
        /// is the final text.
        /// </summary>
        private string GetPseudoName(string name) {
            string pseudoName = name.Replace('_', ' ');
            return pseudoName.ToUpper();
        }
    }
}
