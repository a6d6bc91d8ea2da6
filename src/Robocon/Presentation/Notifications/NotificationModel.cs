/*
 * Wraps a BaseNotification as an event model: SetModel stores it and raises the model's event for
 * subscribed views, and IsEmpty reports whether one is stored. Both abstract view bases add a
 * check on top of the base check that rejects a model whose Notification is still null. Subclasses
 * such as NotificationNameView then read model.Notification directly in OnAllChecked.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Notifications {
    public class NotificationModel : MonoEventModel<NotificationModel> {

        private BaseNotification _model;

        public override bool IsEmpty {
            get {
                return _model == null;
            }
        }

        public void SetModel(BaseNotification notification) {
            _model = notification;
            RaiseEvent(this);
        }

        public BaseNotification Notification {
            get {
                return _model;
            }
        }
    }

    public abstract class BaseNotificationView : SingleEventView<NotificationModel> {
        protected override bool CheckModel(NotificationModel model) {
            if (!base.CheckModel(model)) {
                return false;
            }

            if (model.Notification == null) {
                return false;
            }

            return true;
        }
    }

    public abstract class BaseNotificationView<V> : SingleEventView<V, NotificationModel> where V : UIBehaviour {
        protected override bool CheckModel(NotificationModel model) {
            if (!base.CheckModel(model)) {
                return false;
            }

            if (model.Notification == null) {
                return false;
            }

            return true;
        }
    }

}
