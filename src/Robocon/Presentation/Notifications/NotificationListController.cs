/*
 * On Start, builds one UI row for each notification registered with the NotificationCenter
 * singleton. Each row comes from the prefab instantiator, and its NotificationModel is handed the
 * notification so views bound to that model update. Notifications that are null, have no Master or
 * are hidden get no row.
 */
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Services;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications {
    public class NotificationListController : MonoBehaviour {

        [SerializeField]
        private PrefabInstantiator _instantiator;

        private void Start () {
            InstantiateNotifications();
        }

        private void InstantiateNotifications() {
            IList<BaseNotification> all = BridaFen.Common.Singleton.Singleton<NotificationCenter>.instance.RegisteredNotifications;
            for (int i = 0; i < all.Count; ++i) {
                InstantiateNotification(all[i]);
            }
        }

        private void InstantiateNotification(BaseNotification notification) {
            if (_instantiator == null) {
                return;
            }

            if (notification == null) {
                return;
            }

            if (notification.Master == null) {
                return;
            }

            // Hidden notifications are rejected before instantiation, so no empty row is created
            // for them.
            if (notification.isHiddden) {
                return;
            }

            GameObject go = _instantiator.InstantiateResource();
            if (go == null) {
                return;
            }

            NotificationModel nm = MVP.Common.ComponentUtility.FindComponentBottom<NotificationModel>(go, true);
            // If the prefab has no NotificationModel, the spawned object stays in the list without
            // a bound notification.
            if(nm == null) {
                return;
            }

            nm.SetModel(notification);
        }
    }
}
