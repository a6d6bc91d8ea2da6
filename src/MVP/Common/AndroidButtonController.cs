using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// Hands Android's back button (Escape) to the top popup's controller, or to the current scene's
    /// when no popup is open or the popup leaves it unhandled. Off until SetEnabled(true).
    /// </summary>
    public class AndroidButtonController : SingletonUnit<AndroidButtonController>
    {
        bool _enabled;

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }

        void Update()
        {
            if (!_enabled || !Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            bool handled = false;
            var popup = PopupSystemController.instance.CurrentController;
            if (popup != null)
            {
                popup.HandleBackButton(out handled);
            }
            if (handled)
            {
                return;
            }

            var scene = SceneSystemController.instance.CurrentController;
            if (scene != null)
            {
                scene.HandleBackButton(out handled);
            }
        }
    }
}
