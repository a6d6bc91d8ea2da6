/*
 * Mirrors the notification's isEnabled flag onto a Toggle once the view's checks pass, but only
 * when the notification has master data; without it the toggle keeps its previous state.
 */
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.GameDriver;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Notifications {
    public class NotificationToggleButtonView : BaseNotificationView<Toggle> {

        // ====================================================================
        // inherit
        protected override void OnAllChecked(NotificationModel model) {
            ThriftMasterData.Notification master = model.Notification.Master;
            if (master == null) {
                return;
            }
            _uiComponent.isOn = model.Notification.isEnabled;
        }
    }
}
