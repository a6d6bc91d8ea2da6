/*
 * Starts the app's core controllers from Awake in a fixed order, resource loader first, then
 * raises the inspector-wired _onReady event in the same frame.
 */
using UnityEngine;
using UnityEngine.Events;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.Scenes;
using BridaFen.NativeMemoryStat;


namespace BridaFen.MVP {

    public class SystemInitializer : MonoBehaviour {
        [UnityEngine.SerializeField] private UnityEvent _onReady;

        private void Awake() {
            // Resource Loader
            ResourceLoaderController.Instantiate();

            SceneSystemController.Instantiate();
            PopupSystemController.Instantiate();

            AndroidButtonController.Instantiate();

            TriggerReady();
        }

        private void TriggerReady() {
            // An unassigned event is skipped rather than invoked.
            if(null == _onReady) {
                return;
            }

            _onReady.Invoke();
        }
    }
}
