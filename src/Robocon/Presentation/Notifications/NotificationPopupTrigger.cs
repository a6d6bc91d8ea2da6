/*
 * Opens the notifications popup by pushing its prefab path to the popup system with
 * BlockerType.None. OpenPopup takes no arguments, so it can be bound directly to a button event.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Notifications 
{
	public class NotificationPopupTrigger : MonoBehaviour
	{
        public void OpenPopup ()
        {
            SingletonUnit<PopupSystemController>.instance
                .Push( new PopupRequestModel( "Popups/NotificationsPopup", BlockerType.None ) );
        }
	}
}
