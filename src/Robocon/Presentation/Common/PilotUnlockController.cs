/*
 * Sends an unlock request for the bound pilot to the pilot service when the unlock handler runs.
 * On success it fires the editor-set success event, then pushes the pilot unlock cut-in for that
 * pilot; on error it logs the server code and message and fires the error event.
 */
using UnityEngine.Events;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Controls the unlocking of the pilot.
    /// </summary>
    public class PilotUnlockController : MonoEventController<PilotModel>
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        private UnityEvent _successEvent;
        [SerializeField]
        private UnityEvent _errorEvent;
        #endregion UNITY_EDITOR_SETTINGS

        public void OnUnlockClicked()
        {
            // The callbacks read _model again, so they act on whichever pilot is bound when the
            // response arrives.
            Singleton<PilotService>.instance.Unlock(_model.Pilot.Id, OnSuccess, OnError);
        }

        private void OnSuccess()
        {
            if (_successEvent != null)
            {
                _successEvent.Invoke();
            }

            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<global::ThriftMasterData.Pilot>("Popups/UnlockPilotCutIn", _model.Pilot)
            );
        }

        private void OnError(int errorCode, string error)
        {
            Debug.LogErrorFormat("Server Error: [{0}] {1}", errorCode, error);
            if (_errorEvent != null)
            {
                _errorEvent.Invoke();
            }
        }
    }
}
