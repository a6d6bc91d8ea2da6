/*
 * Exposes startup milestones of the StartupService singleton as UnityEvents wired in the
 * inspector. Start makes sure the service exists, then, for each enabled toggle, asks the service
 * to call a private Raise method once all of that event's StartupState flags are set. Each Raise
 * method invokes its matching UnityEvent. Toggles are read only in Start, and WhenReady runs each
 * callback a single time, so each event fires at most once per registration.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace BridaFen.Robocon.App.Services
{
	public class StartupController : MonoBehaviour
	{
		/// <summary>
		/// Each toggle decides whether Start registers a wait for its event; while a toggle is off,
		/// this component never raises the paired UnityEvent.
		/// </summary>
		[SerializeField] private bool _enableLCDEvent;
		[SerializeField] private bool _enablePreloginEvent;
		[SerializeField] private bool _enableLoginEvent;
		[SerializeField] private bool _enableMasterDataEvent;
		[SerializeField] private bool _enableStoreEvent;
		[SerializeField] private bool _enableGachaEvent;
		[SerializeField] private bool _enableAssetBundleEvent;
		[SerializeField] private bool _enableLoginAndMasterDataEvent;
		/// <summary>
		/// FormerlySerializedAs keeps values saved under the older field names, here and on the
		/// game-ready event below, when scenes or prefabs load.
		/// </summary>
		[SerializeField, FormerlySerializedAs("_enableAllReadyEvent")] private bool _enableGameReadyEvent;

		[SerializeField] private UnityEvent _onLCD;
		[SerializeField] private UnityEvent _onPrelogin;
		[SerializeField] private UnityEvent _onLogin;
		[SerializeField] private UnityEvent _onMasterData;
		[SerializeField] private UnityEvent _onStore;
		[SerializeField] private UnityEvent _onGacha;
		[SerializeField] private UnityEvent _onAssetBundle;
		[SerializeField] private UnityEvent _onLoginAndMasterDataReady;
		[SerializeField, FormerlySerializedAs("_onAllReady")] private UnityEvent _onGameReady;

		private void Start()
		{
			// Instantiate comes before any instance access below, so every WhenReady call has a
			// service to register on.
			Singleton<StartupService>.Instantiate();

			if (_enableLCDEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.LCD, RaiseLCDEvent);
			}

			if (_enablePreloginEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.PreLogin, RaisePreloginEvent);
			}

			if (_enableLoginEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.Login, RaiseLoginEvent);
			}

			if (_enableMasterDataEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.MasterData, RaiseMasterDataEvent);
			}

			if (_enableStoreEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.Stores, RaiseStoreEvent);
			}

			if (_enableGachaEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.Gachas, RaiseGachaEvent);
			}

			if (_enableAssetBundleEvent)
			{
				Singleton<StartupService>.instance.WhenReady(StartupState.AssetBundles, RaiseAssetBundleEvent);
			}

			if (_enableLoginAndMasterDataEvent)
			{
				// The combined mask needs both bits: with only Login (0x20) set, 0x20 & 0x60 is
				// not 0x60, so the event also waits for MasterData.
				StartupState state = StartupState.Login | StartupState.MasterData;
				Singleton<StartupService>.instance.WhenReady(state, RaiseLoginAndMasterDataReadyEvent);
			}

			if (_enableGameReadyEvent)
			{
				// Game ready needs these six flags but not Stores, Gachas or Gifts, so it can fire
				// before those lists arrive.
				StartupState state = StartupState.LCD | StartupState.PreLogin | StartupState.Login | StartupState.MasterData | StartupState.Tutorial | StartupState.AssetBundles;
				Singleton<StartupService>.instance.WhenReady(state, RaiseAllReadyEvent);
			}
		}

		private void RaiseLCDEvent()
		{
			_onLCD?.Invoke();
		}

		private void RaisePreloginEvent()
		{
			_onPrelogin?.Invoke();
		}

		private void RaiseLoginEvent()
		{
			_onLogin?.Invoke();
		}

		private void RaiseMasterDataEvent()
		{
			_onMasterData?.Invoke();
		}

		private void RaiseStoreEvent()
		{
			_onStore?.Invoke();
		}

		private void RaiseGachaEvent()
		{
			_onGacha?.Invoke();
		}

		private void RaiseAssetBundleEvent()
		{
			_onAssetBundle?.Invoke();
		}

		private void RaiseLoginAndMasterDataReadyEvent()
		{
			_onLoginAndMasterDataReady?.Invoke();
		}

		private void RaiseAllReadyEvent()
		{
			_onGameReady?.Invoke();
		}
	}
}
