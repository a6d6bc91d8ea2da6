/*
 * Component marked obsolete whose DisableEvents and EnableEvents methods return without any
 * effect.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.App.Common.EventSystem {
    [Obsolete]
    public class EventSystemControllerBridge : MonoBehaviour {
        public void DisableEvents() {
        }

        public void EnableEvents() {
        }
    }
}
