/*
 * Scene hook that creates the EventSystemController singleton in Awake, then removes only this
 * component in Start.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Robocon.App.Common.EventSystem {
    public class EventSystemProvider : MonoBehaviour {
        private void Awake() {
            Singleton<EventSystemController>.Instantiate();
        }

        private void Start() {
            Destroy(this);
        }
    }
}
