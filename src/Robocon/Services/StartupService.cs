/*
 * Runs application startup as a singleton. The constructor starts the Recorder profiler, crash
 * reporting and Adjust, and Start creates the supporting services and requests the URL config.
 * Whether the config succeeds or fails, continueInit creates SupernovaService and waits for an LCD
 * token. A non-null token leads to pre-login, which logs in if there is an active user and starts
 * master data download and asset bundle installation. Each finished step ORs a flag into
 * _currentStartupState, and WhenReady lets other code wait, polling once per frame, until every
 * bit of a mask is set.
 */
using COM.LCD.SDK;

using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Networking.Responses;
using System.Collections;
using UnityEngine;
using System;
using com.adjust.sdk;
using PartnerPlaySDK;
using BridaFen.PerfLib;
using BridaFen.PerfLib.Profiling;
using BridaFen.EvreRix;

namespace BridaFen.Robocon.Services
{
	public class StartupService : Singleton<StartupService>
	{
        /// <summary>
        /// Raised when asset bundle installation fails, with the inner error message wrapped in a
        /// new exception.
        /// </summary>
        public event Action<Exception> FatalErrorReceived;

		/// <summary>
		/// Carries LCDService.instance.Retry so a subscriber can offer the player a retry after an
		/// LCD error.
		/// </summary>
		public event Action<Action> ConnectionErrorReceived;

		public ILoginService LoginService { get; private set; }

		/// <summary>
		/// Bit flags that are only ever ORed in and never cleared, so a state once reached stays
		/// reached for every later WhenReady call.
		/// </summary>
		private StartupState _currentStartupState;
		private GoogleChromeTraceListener _traceListener;

		public StartupService ()
		{
			Recorder.level = 1;
			Recorder.StartRecorder ("Robocon");
			Recorder.SwitchContext ("Splash");
            CrittercismAndroid.Init("YOUR_CRITTERCISM_APP_ID");
			StartAdjust ();
		}

		private void OnDestroy ()
		{
			Recorder.StopRecorder ();
			if (this._traceListener != null) {
				this._traceListener.Dispose ();
				this._traceListener = null;
			}
		}

		private IEnumerator Start ()
		{
			PerfLibController.Instantiate ();
			PerfLibController.instance.FrameTimeSampleLength = 5f;

			UrlConfigService.Instantiate();
			MasterDataService.Instantiate();
			NetworkService.Instantiate();
			PreloadingService.Instantiate();
			AnalyticsService.Instantiate();

			// Handlers are attached before the request is sent, so a completion or error raised
			// during the call is not missed.
			UrlConfigService.instance.OnComplete += OnUrlConfigReady;
			UrlConfigService.instance.OnError += OnUrlConfigError;
			UrlConfigService.instance.UrlConfigGetRequest ();

			yield return StartCoroutine (PreLCDSequence ());
		}

		private IEnumerator PreLCDSequence ()
		{
            yield return StartCoroutine (DownloadObb ());
		}

		private void PostLCDSequence (string token)
		{
			// Unsubscribes first, so later token updates do not start login a second time.
			LCDService.instance.OnTokenUpdated -= PostLCDSequence;

			// With a null token, this handler is already removed, so startup does not move past
			// this point here.
			if (token != null) {
				LCDService.instance.SyncWalletBalance ();
				_currentStartupState |= StartupState.LCD;

				this.LoginService = new LoginService ();
				this.LoginService.OnLogin += OnLogin;
				this.LoginService.PreLogin (OnPreLogin);
			}
		}

		private void OnPreLogin (int masterDataVersion, int assetBundleVersion, uint indexCRC, uint manifestCRC)
		{
			_currentStartupState |= StartupState.PreLogin;

			// Login starts only for an existing user. Without one, the Login bit stays unset, and
			// masks that include it keep waiting.
			if (this.LoginService.HasActiveUser) {
				this.LoginService.Login ();
			}

			// Master data and asset bundle installation start alongside login rather than after
			// it, and each sets its own bit when done.
			MasterDataService.instance.OnComplete += OnMasterdataReady;
			MasterDataService.instance.MasterDataGetRequest (masterDataVersion);

			AssetBundlesInstaller installer = new AssetBundlesInstaller ();
			installer.Initialize (assetBundleVersion, indexCRC, manifestCRC, OnAssetBundlesInstallSuccess, OnAssetBundlesInstallError);
		}

		private void OnLogin ()
		{
			this.LoginService.OnLogin -= OnLogin;
			_currentStartupState |= StartupState.Login;
		}

		private void OnMasterdataReady ()
		{
			MasterDataService.instance.OnComplete -= OnMasterdataReady;
			_currentStartupState |= StartupState.MasterData;

			// Stores and gachas are requested only for an active user. Each callback sets its own
			// bit when its response arrives.
			if (this.LoginService.HasActiveUser) {
				StoreService.instance.GetAvailableStores (delegate(StoresResponse response) {
					_currentStartupState |= StartupState.Stores;
				});

				GachaService.instance.GetGachaList ((GachaResponse response) => {
					_currentStartupState |= StartupState.Gachas;
				});
			} else {
				// Without an active user, both bits are set at once, so masks that include them
				// can still complete.
				_currentStartupState |= StartupState.Stores;
				_currentStartupState |= StartupState.Gachas;
			}
		}

		/// <summary>
		/// The only place the Tutorial bit is set, so the all-states mask in StartupController
		/// depends on this call.
		/// </summary>
		public void TutorialChecked ()
		{
			_currentStartupState |= StartupState.Tutorial;
		}

		//=============================================
		//Error handling
		//=============================================

		void OnUrlConfigReady ()
		{
            UrlConfigService.instance.OnComplete -= OnUrlConfigReady;
			continueInit ();
		}

		void OnUrlConfigError ()
		{
            UrlConfigService.instance.OnError -= OnUrlConfigError;
			continueInit ();
		}

		/// <summary>
		/// Reached from both the config success and error paths, so startup continues even without
		/// a URL config.
		/// </summary>
		void continueInit ()
		{
			SupernovaService.Instantiate ();

			LCDService lcdService = LCDService.instance;
			lcdService.OnTokenUpdated += PostLCDSequence;
			lcdService.OnError += OnLCDError;
		}

		void OnAssetBundlesInstallSuccess ()
		{
			_currentStartupState |= StartupState.AssetBundles;
		}

		private void OnAssetBundlesInstallError (Exception error)
		{
			if (this.FatalErrorReceived != null) {
				this.FatalErrorReceived (new Exception ($"AssetBundle initialization error: {error.Message}"));
            }
        }

		private void OnLCDError (string error)
		{
			if (this.ConnectionErrorReceived != null) {
				this.ConnectionErrorReceived (LCDService.instance.Retry);
			}
		}

		private void StartAdjust ()
		{
			var adjustGo = this.gameObject.AddComponent<Adjust> ();
			string appToken = "YOUR_ADJUST_APP_TOKEN";
			AdjustEnvironment adjustEnvironment = AppConfig.IsProduction ? AdjustEnvironment.Production : AdjustEnvironment.Sandbox;
			Adjust.start (new AdjustConfig (appToken, adjustEnvironment));
		}

		IEnumerator DownloadObb ()
		{
            yield break;
		}

		/// <summary>
		/// The wait runs as a coroutine on this service, so the callback runs on the main thread
		/// and only while this object is active.
		/// </summary>
		public void WhenReady(StartupState state, Action callback)
		{
			StartCoroutine (WhenReadyInternal (callback, state));
		}
		public IEnumerator WhenReadyInternal (Action callback, StartupState state)
		{
			// A bitwise test that all requested bits are present. With state = Login | MasterData
			// and only Login set, the AND gives Login, which is not equal to state, so it yields
			// again. If all bits are already set, the callback runs before StartCoroutine returns.
			while ((_currentStartupState & state) != state) {
				// Yielding 0 waits one frame before checking again.
				yield return 0;
			}

			callback ();
		}

		public void Restart ()
		{
			// Quits the application.
			Application.Quit ();
		}
	}
}
