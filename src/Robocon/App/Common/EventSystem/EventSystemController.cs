/*
 * Keeps UI input switched off while scene or popup requests are in flight, using a counter so that
 * overlapping requests re-enable input only after the last one finishes. Awake loads the
 * EventSystem prefab through the resource loader, clones it under this singleton and caches its
 * EventSystem and CustomInputModule, which every later state change writes to. Request start and
 * finish events from both the scene and popup systems feed SetSystemState, which calls
 * _setSystemState only on the first start and on the finish that balances it. Each disable arms a
 * five-second timer that forces input back on if no finish arrives, and an enable cancels a
 * pending timer.
 */
using System;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.App.Common.EventSystem {
    public class EventSystemController : Singleton<EventSystemController> {
        /// <summary>
        /// Seconds after a disable before EnableSystemState forces input back on.
        /// </summary>
        private const float _failSafeAutoSwitchOn = 5f;
        /// <summary>
        /// Instantiated prefab root; Awake loads the prefab only while this is null.
        /// </summary>
        private GameObject _instance;
        private UnityEngine.EventSystems.EventSystem _eventSystem;
        private CustomInputModule _standaloneInputModule;
        private bool _autoSwitching;
        /// <summary>
        /// Balance of starts over finishes: 1 means input is on with nothing pending, -1 means
        /// input was just disabled, and each further overlapping start makes it one lower.
        /// </summary>
        private int _counter = 1;


        private void Awake() {
            if(_instance == null) {
                ProcessResponse(Singleton<ResourceLoaderController>.instance.LoadPrefabNow("Common/EventSystem"));
            }

            // Scene and popup requests share this one counter, so a popup starting during a scene
            // load deepens the count instead of toggling input a second time.
            SceneSystemController.instance.Events.SubscribeOnRequestStart(r => SetSystemState(false));
            SceneSystemController.instance.Events.SubscribeOnRequestFinish(r => SetSystemState(true));

            PopupSystemController.instance.Events.SubscribeOnRequestStart(r => SetSystemState(false));
            PopupSystemController.instance.Events.SubscribeOnRequestFinish(r => SetSystemState(true));
        }

        /// <summary>
        /// Trace with two overlapping requests: counter 1, start A takes it to 0 and disables
        /// (counter reset to -1), start B takes it to -2, finish A to -1 with no effect, finish B
        /// to 0, which enables and leaves the counter at 1.
        /// </summary>
        public void SetSystemState(bool active) {
            if(active) {
                _counter++;
                // A finish with no matching start takes 1 to 2; the >= 0 test still re-enables and
                // resets the counter to 1, so surplus finishes cannot build up credit for later
                // starts.
                if(_counter >= 0) {
                    _counter = 0;
                    _setSystemState(true);
                }
            }
            else {
                _counter--;
                // Only the start that takes the counter from 1 to 0 disables input; that disable
                // resets the counter to -1 and starts the fail-safe timer.
                if(_counter == 0) {
                    _setSystemState(false);
                }
            }
        }

        //This method can be call directly from Unity
        [ContextMenu("Disable Input")]
        private void DisableInput() {
            _setSystemState(false);
        }

        //This method can be call directly from Unity
        [ContextMenu("Enable Input")]
        private void EnableInput() {
            _setSystemState(true);
        }

        private void _setSystemState(bool active) {
            // The EventSystem is switched off while the module's isOn flag changes and switched on
            // again afterwards, so it ends enabled whichever state is set.
            _eventSystem.enabled = false;
            _standaloneInputModule.isOn = active;
            _eventSystem.enabled = true;

            if(!active) {
                // Invoke by method name; repeated disables schedule more calls, and CancelInvoke
                // with the same name removes all of them.
                this.Invoke("EnableSystemState", _failSafeAutoSwitchOn);
                _autoSwitching = true;
                // Direct calls from the context menu or the timeout also overwrite the counter
                // here, so they reset the balance rather than take part in it.
                _counter = -1;
            }
            else {
                if(_autoSwitching) {
                    CancelInvoke("EnableSystemState");
                }
                _autoSwitching = false;
                // 1 is the idle value SetSystemState expects before the next start.
                _counter = 1;
            }
        }

        /// <summary>
        /// This is a defensive method in case there is a bug for not restore the event system before go offline.
        /// </summary>
        private void EnableSystemState() {
            // Logs the counter as it stood at the timeout, before it is reset.
            Debug.LogErrorFormat("EnableSystemState has been forced by time out. Counter {0}", _counter);
            _counter = 0;
            _setSystemState(true);
        }

        private void ProcessResponse(LoadResponse response) {
            // LoadState values not listed here fall through without any action; the error states
            // only log.
            switch(response.CurrentState) {
                case LoadState.NullRequest:
                case LoadState.UnknownResource:
                case LoadState.UnsupportedType:
                case LoadState.Error:
                    ProcessError(response);
                    break;
                case LoadState.AlreadyLoaded:
                case LoadState.Loaded:
                    ProcessObject(response.Content);
                    break;
            }
        }

        private void ProcessError(LoadResponse errorResponse) {
            Debug.LogErrorFormat("Error Loading Event System");
        }

        private void ProcessObject(UnityEngine.Object content) {
            // The loaded asset is cloned, parented under this singleton and given an identity
            // local transform so it sits at the controller's origin.
            _instance = Instantiate(content) as GameObject;
            _instance.transform.SetParent(gameObject.transform);

            _instance.transform.localPosition = Vector3.zero;
            _instance.transform.localScale = Vector3.one;
            _instance.transform.localRotation = Quaternion.identity;

            // Both components are looked up inside the clone; _setSystemState writes to them on
            // every change.
            _eventSystem = ComponentUtility.FindComponentBottom<UnityEngine.EventSystems.EventSystem>(_instance, true);
            _standaloneInputModule = ComponentUtility.FindComponentBottom<CustomInputModule>(_instance, true);
        }
    }
}
