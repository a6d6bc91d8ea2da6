/*
 * Subscribes GameDriverController.Load to the shared NotificationService's OnConfigChange event,
 * so every config change raised after AttachDestination runs triggers a load.
 */
using UnityEngine;
using BridaFen.Robocon.Presentation.GameDriver;
using BridaFen.LocalNotifications;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.Presentation.Scripts.Common {
    public class GameDriverDestinationController : MonoBehaviour {
        public void AttachDestination () {
            NotificationService notificationService = Singleton<NotificationService>.instance;
            notificationService.OnConfigChange += GameDriverController.Load;

        }
    }
}
