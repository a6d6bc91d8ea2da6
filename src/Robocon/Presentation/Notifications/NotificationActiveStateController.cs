/*
 * Writes a toggle state onto the bound notification's isEnabled flag, doing nothing while no model
 * or no notification is bound yet.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications {
    public class NotificationActiveStateController : MVP.Common.MonoEventController<NotificationModel> {

        public void EnableNotification(bool active) {
            if (_model == null) {
                return;
            }
            if(_model.Notification == null) {
                return;
            }
            _model.Notification.isEnabled = active;
        }
    }
}
