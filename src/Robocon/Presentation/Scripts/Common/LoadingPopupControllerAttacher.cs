/*
 * Adds a LoadingPopupController to the popup system's GameObject unless FindComponentBottom finds
 * one already, so repeated calls keep a single instance.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.Common {

    public class LoadingPopupControllerAttacher : MonoBehaviour {

        public void AttachController() {
            var controller = SingletonUnit<PopupSystemController>.instance.FindComponentBottom<LoadingPopupController> (false);
            if (controller != null)
                return;

            SingletonUnit<PopupSystemController>.instance.gameObject.AddComponent<LoadingPopupController> ();
        }
    }
}
