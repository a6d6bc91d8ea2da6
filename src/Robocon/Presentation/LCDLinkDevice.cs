/*
 * UI hooks that ask LCDService to link the account, or to load it and then restart the game
 * through StartupService.
 */
using UnityEngine;
using BridaFen.Robocon.App.Services;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.Presentation {
    public class LCDLinkDevice : MonoBehaviour {

        public void LinkDevice() {
            LCDService.instance.LinkAccount ();
        }

        public void LoadGame() {
            LCDService.instance.LoadAccount (() => {
                StartupService.instance.Restart ();
            });
        }
    }
}
