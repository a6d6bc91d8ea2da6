/*
 * Unity component that turns StartupService readiness states into UnityEvents set in the
 * inspector. In Start it creates the startup service and, for each enabled flag, registers a
 * WhenReady callback for one state or a combined mask. Each Raise method invokes its UnityEvent
 * when one is assigned. Every registered callback fires once, on the frame the service sees all
 * bits of its mask set, and events whose flag is off are never registered.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.adjust.sdk;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Services;
using BridaFen.PerfLib;
using UnityEngine.SceneManagement;
using BridaFen.PerfLib.Profiling;
using BridaFen.EvreRix;

namespace BridaFen.Robocon.Services
{
    public class StartupController : MonoBehaviour
    {
        /// <summary>
        /// Each flag decides whether the matching UnityEvent below is registered at all. With its
        /// flag off, an event never fires, even when listeners are assigned to it.
        /// </summary>
        [SerializeField]
        private bool _enableLCDEvent;
        [SerializeField]
        private bool _enablePreloginEvent;
        [SerializeField]
        private bool _enableLoginEvent;
        [SerializeField]
        private bool _enableMasterDataEvent;
        [SerializeField]
        private bool _enableStoreEvent;
        [SerializeField]
        private bool _enableGachaEvent;
        [SerializeField]
        private bool _enableAssetBundleEvent;
        [SerializeField]
        private bool _enableLoginAndMasterDataEvent;
        [SerializeField]
        private bool _enableAllReadyEvent;

        /// <summary>
        /// Listeners set in the inspector. Each event is raised once, when its startup state or
        /// mask has been reached.
        /// </summary>
        [SerializeField]
        private UnityEvent _onLCD;
        [SerializeField]
        private UnityEvent _onPrelogin;
        [SerializeField]
        private UnityEvent _onLogin;
        [SerializeField]
        private UnityEvent _onMasterData;
        [SerializeField]
        private UnityEvent _onStore;
        [SerializeField]
        private UnityEvent _onGacha;
        [SerializeField]
        private UnityEvent _onAssetBundle;
        [SerializeField]
        private UnityEvent _onLoginAndMasterDataReady;
        [SerializeField]
        private UnityEvent _onAllReady;

        private void Start()
        {
            // Must run before the WhenReady calls below, which all go through
            // StartupService.instance.
            StartupService.Instantiate();

            if (this._enableLCDEvent)
            {
                // The LCD state is set after a non-null token arrives and the wallet sync has been
                // started.
                StartupService.instance.WhenReady(StartupState.LCD, this.RaiseLCDEvent);
            }
            if (this._enablePreloginEvent)
            {
                StartupService.instance.WhenReady(StartupState.PreLogin, RaisePreloginEvent);
            }
            if (this._enableLoginEvent)
            {
                StartupService.instance.WhenReady(StartupState.Login, RaiseLoginEvent);
            }
            if (this._enableMasterDataEvent)
            {
                StartupService.instance.WhenReady(StartupState.MasterData, RaiseMasterDataEvent);
            }
            // Without an active user, the service marks Stores and Gachas ready right after master
            // data, so this can fire without any store request.
            if (this._enableStoreEvent)
            {
                StartupService.instance.WhenReady(StartupState.Stores, RaiseStoreEvent);
            }
            if (this._enableGachaEvent)
            {
                StartupService.instance.WhenReady(StartupState.Gachas, RaiseGachaEvent);
            }
            if (this._enableAssetBundleEvent)
            {
                StartupService.instance.WhenReady(StartupState.AssetBundles, RaiseAssetBundleEvent);
            }
            if (this._enableLoginAndMasterDataEvent)
            {
                // The combined mask fires only when both bits are set, in either order. For
                // example, Login alone gives (state & mask) == Login, which is not equal to the
                // mask, so it keeps waiting until MasterData is also set.
                StartupState startupState = StartupState.Login | StartupState.MasterData;
                StartupService.instance.WhenReady(startupState, RaiseLoginAndMasterDataReadyEvent);
            }
            if (this._enableAllReadyEvent)
            {
                // All eight states must be set. Tutorial is set only by
                // StartupService.TutorialChecked, so this event waits until something calls that
                // method.
                StartupState startupState = StartupState.LCD
                    | StartupState.PreLogin
                    | StartupState.Login
                    | StartupState.MasterData
                    | StartupState.Tutorial
                    | StartupState.Stores
                    | StartupState.Gachas
                    | StartupState.AssetBundles;
                StartupService.instance.WhenReady(startupState, RaiseAllReadyEvent);
            }
        }

        /// <summary>
        /// Guards against an event field that was never assigned, so raising it is skipped instead
        /// of throwing.
        /// </summary>
        private void RaiseLCDEvent()
        {
            if (_onLCD == null) return;
            _onLCD.Invoke();
        }

        private void RaisePreloginEvent()
        {
            if (_onPrelogin == null) return;
            _onPrelogin.Invoke();
        }

        private void RaiseLoginEvent()
        {
            if (_onLogin == null) return;
            _onLogin.Invoke();
        }

        private void RaiseMasterDataEvent()
        {
            if (_onMasterData == null) return;
            _onMasterData.Invoke();
        }


        private void RaiseStoreEvent()
        {
            if (_onStore == null) return;
            _onStore.Invoke();
        }

        private void RaiseGachaEvent()
        {
            if (_onGacha == null) return;
            _onGacha.Invoke();
        }

        private void RaiseAssetBundleEvent()
        {
            if (_onAssetBundle == null) return;
            _onAssetBundle.Invoke();
        }

        private void RaiseLoginAndMasterDataReadyEvent()
        {
            if (_onLoginAndMasterDataReady == null) return;
            _onLoginAndMasterDataReady.Invoke();
        }

        private void RaiseAllReadyEvent()
        {
            if (_onAllReady == null) return;
            _onAllReady.Invoke();
        }
    }
}
