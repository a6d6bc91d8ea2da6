/*
 * Drives app startup as a set of StartupState bit flags that only gain bits, and runs callbacks
 * once the requested flags are all set. Start creates the supporting singletons, registers
 * WhenReady waits, then starts URL config loading and the social step. The LCD token path waits
 * for URLConfig to select a server, ServerSelected runs pre-login, and the pre-login callback
 * starts login and the master data download. Login alone sets up help and error reporting,
 * MasterData alone starts asset bundle installation, and both together fetch stores, gachas and
 * gifts, boot the tutorial and configure chat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BridaFen.Chat.Domain;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.ErrorReporter.Repositories;
using BridaFen.ErrorReporter.Services;
using BridaFen.HelpShiftWrapper;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.NativeMemoryStat;
using BridaFen.PerfLib;
using BridaFen.PerfLib.Profiling;
using BridaFen.PerfViewer;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Tutorial;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Supernova.Client;
using LCD;
using LCD.User;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BridaFen.Robocon.App.Services
{
	/// <summary>
	/// Each flag is a distinct power of two, so any set of milestones fits in one value, combined
	/// with | and tested with &amp; in WhenReadyInternal.
	/// </summary>
	[Flags]
	public enum StartupState
	{
		LCD								=		0x01,
		URLConfig						= 		0x02,
		ServerSelection					=		0x04,
		Social							=		0x08,
		PreLogin						=		0x10,
		Login							=		0x20,
		MasterData						=		0x40,
		Stores							=		0x80,
		Gachas							=		0x100,
		Gifts							=		0x200,
		Tutorial						=		0x400,
		AssetBundles					=		0x800,
	}

	public class StartupService : Singleton<StartupService>
	{
		#region Internal Fields
		/// <summary>
		/// Holds every milestone reached so far; all writes go through CurrentStartupState with |=,
		/// so bits are added and never cleared.
		/// </summary>
		private StartupState _currentStartupState;

		private GoogleChromeTraceListener _traceListener;

		private int _assetBundleVersion;

		private PerfView _perfView;

		/// <summary>
		/// Version restored if a reload started by ReloadAssetBundles fails.
		/// </summary>
		private int _previousAssetBundleVersion;
		#endregion

		public StartupService()
		{
			// At level 1 the setter's level-3 readiness events are skipped unless the level is
			// raised later.
			Recorder.level = 1;
			Recorder.StartRecorder("Robocon", null, null);
			Recorder.SwitchContext("Splash", null);

			// Only sandbox builds create the trace listener; OnDestroy disposes it.
			if (AppConfig.IsSandbox)
			{
				_traceListener = new GoogleChromeTraceListener(8060);
			}

			
			LoginService = new LoginService();
			ErrorReporter = new ErrorReporterService(new CrittercismErrorReporterRepository());
			ErrorReporter.Init("YOUR_CRITTERCISM_APP_ID", AppConfig.clientVersion, AppConfig.buildHash, AppConfig.buildDate);
		}

		#region Public Event/Method
		/// <summary>
		/// Subscribers receive a retry action, which OnLCDError supplies as the LCD service's
		/// Retry; the empty default delegate lets the event be raised without a null check.
		/// </summary>
		public event Action<Action> ConnectionErrorReceived = delegate { };
		#endregion

		#region Internal Field
		private StartupState CurrentStartupState
		{
			get
			{
				return _currentStartupState;
			}
			set
			{
				// Returning on an unchanged value keeps the recorder from logging an event with no
				// new bits.
				if (_currentStartupState == value) return;

				if (Recorder.level >= 3)
				{
					// ~old & new keeps only the newly set bits: old 0x10 and new 0x30 give 0x20,
					// logged as "Login Is Ready".
					Recorder.RecordEvent(string.Format("{0} Is Ready",  
						(StartupState)((~(int)_currentStartupState) & (int)value)), 3, "Startup", null);
				}

				_currentStartupState = value;
			}
		}

		public ILoginService LoginService { get; private set; }

		public IErrorReporterService ErrorReporter { get; private set; }

		public int AssetBundleVersion
		{
			get { return _assetBundleVersion; }
		}

		#endregion

		/// <summary>
		/// Pauses or resumes the recorder and reports a matching message to the error reporter.
		/// </summary>
		private void OnApplicationPaused(bool isPaused)
		{
			if (isPaused)
			{
				Recorder.PauseRecorder();
				ErrorReporter.ReportMessage("Paused");
			}
			else
			{
				Recorder.UnPauseRecorder();
				ErrorReporter.ReportMessage("UnPaused");
			}
		}

		/// <summary>
		/// Releases what Start and ServerSelected set up; the memory warning handler is removed
		/// only if the MemoryMonitor singleton exists.
		/// </summary>
		protected override void OnDestroy()
		{
			Recorder.StopRecorder();

			if (_traceListener != null)
			{
				_traceListener.Dispose();
				_traceListener = null;
			}

			if (_perfView != null)
			{
				_perfView.Dispose();
			}

			if (Singleton<MemoryMonitor>.IsInstantiated())
			{
				Singleton<MemoryMonitor>.instance.OnDidReceiveMemoryWarning -= HandleLowMemoryWarning;
			}

			base.OnDestroy();
		}

		private IEnumerator Start()
		{
			Application.targetFrameRate = 30;
			StartAdjust();

			Singleton<PerfLibController>.Instantiate();

			Singleton<MemoryMonitor>.instance.OnDidReceiveMemoryWarning += HandleLowMemoryWarning;

			InitLCD();

			Singleton<UrlConfigService>.Instantiate();
			Singleton<MasterDataService>.Instantiate();
			Singleton<PreloadingService>.Instantiate();
			Singleton<AnalyticsService>.Instantiate();
			Singleton<MasterDataService>.Instantiate();
			Singleton<ChatConfigurationFile>.Instantiate();
			Singleton<ChatServiceProvider>.Instantiate();
			Singleton<InstanceService>.Instantiate();

			// The waits below are registered one frame later, after the singletons above have been
			// created.
			yield return null;

			// Waits with the same mask become ready in the same frame; LoadAssets needs only
			// MasterData, so asset installation can start before login finishes.
			WhenReady(StartupState.Login | StartupState.MasterData, InitializeChatService);
			WhenReady(StartupState.MasterData, LoadAssets);
			WhenReady(StartupState.Login | StartupState.MasterData, GetStoreGachaGifts);
			WhenReady(StartupState.Login | StartupState.MasterData, InitializeTutorial);
			WhenReady(StartupState.Login, InitializeHelpShift);
			WhenReady(StartupState.Login, InitializeErrorReporter);

			// Spinner hooks wait for PreLogin, which is set only after ServerSelected has
			// initialized the request service.
			WhenReady(StartupState.PreLogin, SetupNetworkSpinners);

			// URL config and the social step start last; the LCD path already began in InitLCD
			// above.
			LoadUrlConfig();
			SocialLogin();
		}

		private void HandleLowMemoryWarning()
		{
			ErrorReporter.ReportMessage("Low Memory Warning");
		}

		private void LoadUrlConfig()
		{
			Singleton<UrlConfigService>.instance.OnComplete += OnUrlConfigReady;
			Singleton<UrlConfigService>.instance.OnError += OnUrlConfigError;
			Singleton<UrlConfigService>.instance.UrlConfigGetRequest();
		}

		private void OnUrlConfigReady()
		{
			Singleton<UrlConfigService>.instance.OnComplete -= OnUrlConfigReady;
			CurrentStartupState |= StartupState.URLConfig;
		}

		private void OnUrlConfigError()
		{
			// The error path never sets URLConfig, so SelectServer keeps waiting unless the
			// still-subscribed OnComplete handler fires later.
			string message = string.Format("Error reading URL config, falling back to default", "StartupService:i");
			Singleton<UrlConfigService>.instance.OnError -= OnUrlConfigError;
			ServerErrorHandler.HandleAny(message);
		}

		/// <summary>
		/// Marks the social step done at once; no wait in this code depends on the Social flag.
		/// </summary>
		private void SocialLogin()
		{
			CurrentStartupState |= StartupState.Social;
		}
				
		private void InitLCD()
		{
			Singleton<RoboconSupernovaService>.Instantiate();
			LCDService instance = Singleton<LCDService>.instance;
			instance.OnTokenUpdated += OnLCDTokenUpdated;
			instance.OnError += OnLCDError;
			instance.InitLCD();

			// If LCD is already authenticated after InitLCD, the handler is called directly so the
			// existing token is not missed.
			if (instance.IsAlreadyAuthenticated)
			{
				OnLCDTokenUpdated(instance.Token);
			}
		}

		private void SetupNetworkSpinners()
		{
			RoboconSupernovaService supernovaService = Singleton<RoboconSupernovaService>.instance;
			supernovaService.OnBeforeRequest += Singleton<NetworkSpinnerService>.instance.ShowSpinner;
			supernovaService.OnAfterResponse += Singleton<NetworkSpinnerService>.instance.HideSpinner;

			LCDService lcdService = Singleton<LCDService>.instance;
			lcdService.OnShowLoading += Singleton<NetworkSpinnerService>.instance.ShowSpinner;
			lcdService.OnHideLoading += Singleton<NetworkSpinnerService>.instance.HideSpinner;
		}

		private void OnLCDTokenUpdated(string token)
		{
			// Unsubscribing first means only the first token update is handled, whether it comes
			// from the event or from InitLCD's direct call.
			Singleton<LCDService>.instance.OnTokenUpdated -= OnLCDTokenUpdated;

			// A null token leaves LCD unset, and server selection never starts from this path.
			// The server comes from the URL config, so the selection waits for it.
			if (token != null)
			{
				Singleton<LCDService>.instance.SyncWalletBalance();
				CurrentStartupState |= StartupState.LCD;
				WhenReady(StartupState.URLConfig, SelectServer);
			}
		}

		/// <summary>
		/// Sandbox builds skip this, so ServerSelection and every later step wait until
		/// ServerSelected is called from outside.
		/// </summary>
		private void SelectServer()
		{
			if (!AppConfig.IsSandbox)
			{
				AppConfig.SetDefaultServer();
				ServerSelected();
			}
		}

		/// <summary>
		/// OnLogin is subscribed before PreLogin runs, so a login started inside the pre-login
		/// callback still sets the Login flag.
		/// </summary>
		public void ServerSelected()
		{
			CurrentStartupState |= StartupState.ServerSelection;
		    if (AppConfig.IsDebugStuffEnabled)
		    {
		        _perfView = PerfViewFactory.Create(transform, "PerfView");
		    }

            // PerfView exists only when debug features are enabled; it takes its anomaly detectors
            // from the PerfLibController created in Start.
            if (_perfView != null) {
                _perfView.FrameTimeAnomalyDetector = Singleton<PerfLibController>.instance.FrameTimeDetector;
                _perfView.HeapAnomalyDetector = Singleton<PerfLibController>.instance.HeapDetector;
            }

			Singleton<RoboconSupernovaService>.instance.Initialize();

			LoginService.OnLogin += OnLogin;
			LoginService.PreLogin(OnPreLogin);
		}
		
		private void OnPreLogin(int masterDataVersion, string masterDataURL)
		{
			CurrentStartupState |= StartupState.PreLogin;
			// Login is requested only for an active user; otherwise the Login flag is set only
			// when LoginService raises OnLogin. The master data download starts either way.
			if (LoginService.HasActiveUser)
			{
				LoginService.Login();
			}

			Singleton<MasterDataService>.instance.OnComplete += OnMasterdataReady;
			Singleton<MasterDataService>.instance.MasterDataGetRequest(masterDataVersion, masterDataURL);
		}

		private void OnLogin()
		{
			LoginService.OnLogin -= OnLogin;
			CurrentStartupState |= StartupState.Login;
		}

		private void InitializeChatService()
		{
			Singleton<ChatConfigurationFile>.instance.Configure(
				AppConfig.chatAppId, 
				AppConfig.chatUserName, 
				AppConfig.chatDefaultChannelUrl);
		}
		
		private void OnMasterdataReady()
		{
			// The day-start offset is applied before MasterData is set, so callbacks waiting on
			// MasterData already see it; a missing key gives 0.
			int utc_day_start = ThriftMasterData.KeyValue.GetIntValue("utc_day_start", 0);
			ServerTime.SetDayStartOffset(utc_day_start);

			Singleton<MasterDataService>.instance.OnComplete -= OnMasterdataReady;
			CurrentStartupState |= StartupState.MasterData;
		}

		private void GetStoreGachaGifts()
		{
			// Each reply sets its own flag; StoreService calls success handlers only for a
			// non-null result, so a null store list leaves Stores unset.
			Singleton<StoreService>.instance.GetAvailableStores(response => {CurrentStartupState |= StartupState.Stores;});
			Singleton<GachaService>.instance.GetGachaList(response => {CurrentStartupState |= StartupState.Gachas;});
			Singleton<GiftService>.instance.GetGiftList(response => {CurrentStartupState |= StartupState.Gifts;});
		}

		private void InitializeTutorial()
		{
			bool skipTutorial = false;

			if (skipTutorial)
			{
				TutorialInitialized();
			}
			else
			{
				// Tutorial is set when TutorialSystem raises OnComplete or when TutorialChecked is
				// called.
				SingletonUnit<TutorialSystem>.instance.OnComplete += TutorialInitialized;
				SingletonUnit<TutorialSystem>.instance.BootStrap();
			}
		}

		private void TutorialInitialized()
		{
			CurrentStartupState |= StartupState.Tutorial;
		}

		/// <summary>
		/// For a scene's TutorialInitializer that boots the tutorial itself.
		/// </summary>
		public void TutorialChecked()
		{
			TutorialInitialized();
		}

		private void InitializeHelpShift()
		{
			var user = LCDSDK.GetCurrentUser();
			var retrieverInstance = SuperNovaModelManager.Instance;
			var gamer = retrieverInstance.Get<Gamer>();

			Singleton<HelpShiftController>.instance.Init(user, gamer.Nickname);
			SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnSceneChanged(
				 (oldScene, newScene) =>
				 {
					 Singleton<HelpShiftController>.instance.LeaveBreadcrumb("Went to " + newScene);
				 });
		}

		private void LoadAssets()
		{
            // The version comes from master data and defaults to 0 when the key is absent; the
            // patch and partner versions passed here are 0.
            _assetBundleVersion = ThriftMasterData.KeyValue.GetIntValue("assetVersion", 0);

            uint patchPopVersion = 0;
            uint partnerPopVersion = 0;

            AssetBundlesInstaller installer = new AssetBundlesInstaller();

            installer.Initialize(AssetBundleVersion,
                                patchPopVersion,
                                partnerPopVersion,
								OnAssetBundlesInstallSuccess,
                                OnAssetBundlesInstallError);
		}

		private void OnAssetBundlesInstallSuccess()
		{
			CurrentStartupState |= StartupState.AssetBundles;

            if (_perfView != null) {
                _perfView.AssetBundleService = Singleton<AssetBundleManager>.instance.AssetBundleService;
                _perfView.DownloadService = Singleton<AssetBundleManager>.instance.DownloadService;
            }
		}

		private void OnAssetBundlesInstallError(Exception error)
		{
			// LoadAssets is passed as the retry action, so a retry reads assetVersion again before
			// reinstalling.
			ServerErrorHandler.HandleAssetBundleInitializationError(error.Message, LoadAssets);
		}

		private void OnLCDError(string error)
		{
			ConnectionErrorReceived(Singleton<LCDService>.instance.Retry);
		}

		private void StartAdjust()
		{
			gameObject.AddComponent<com.adjust.sdk.Adjust>();
			string appToken = "YOUR_ADJUST_APP_TOKEN";
			var environment = AppConfig.IsProduction ? com.adjust.sdk.AdjustEnvironment.Production : com.adjust.sdk.AdjustEnvironment.Sandbox;
			com.adjust.sdk.Adjust.start(new com.adjust.sdk.AdjustConfig(appToken, environment));
		}

		private void InitializeErrorReporter()
		{
			SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnSceneChanged(
				(oldScene, newScene) =>
				{
					ErrorReporter.ReportMessage(string.Format("Transition from: {0} to: {1}", oldScene, newScene));
				});

			User user = LCDSDK.GetCurrentUser();
			// Concatenating with an empty string turns the user id into text.
			ErrorReporter.SetUserName("" + user.userId);
			if (ErrorReporter.DidCrashOnLastLoad())
			{
				Singleton<AnalyticsService>.instance.GenerateCrashOnLastLoadEvent();
			}
		}
		
		/// <summary>
		/// Each call starts its own coroutine, so one state can have many independent waiters; the
		/// recorder wrapper labels it with the awaited mask.
		/// </summary>
		public void WhenReady(StartupState state, Action callback)
		{
			StartCoroutine(Recorder.RecordCoroutine(string.Format("Wait On {0}", state), 3, 
				"Startup", WhenReadyInternal(callback, state)));
		}

		private IEnumerator WhenReadyInternal(Action callback, StartupState state)
		{
			// All requested bits must be set: waiting on 0x60 with current 0x3F gives 0x20, so
			// polling continues; once MasterData makes it 0x7F, the result is 0x60 and the
			// callback runs. Bits are never cleared, so a satisfied wait stays satisfied.
			while ((CurrentStartupState & state) != state)
			{
				yield return null;
			}

			callback();
		}
		
		/// <summary>
		/// Does nothing when master data's assetVersion matches the installed version; otherwise it
		/// saves the old version for rollback and switches to the new one before the reload
		/// coroutine starts.
		/// </summary>
		public void ReloadAssetBundles()
		{
			int assetVersion = ThriftMasterData.KeyValue.GetIntValue("assetVersion", 0);

			if (AssetBundleVersion != assetVersion)
			{
				_previousAssetBundleVersion = _assetBundleVersion;
				_assetBundleVersion = assetVersion;
				StartCoroutine(Recorder.RecordCoroutine("ReloadAssetBundles", 3, 
					"Startup", ReloadAssetBundlesCoroutine(assetVersion)));
			}
		}
		
		private IEnumerator ReloadAssetBundlesCoroutine(int version)
		{
			// Scenes are cleared, and the loading popup must report finished before installation
			// begins.
			SingletonUnit<SceneSystemController>.instance.Clear();
			PopupResponseModel loadingPopup = SingletonUnit<PopupSystemController>.instance.Push(
				new PopupRequestModel("Popups/LoadingPopup"));
			while (!loadingPopup.isFinish)
			{
				yield return null;
			}

			Exception error = null;
			bool done = false;

			// Both handlers set done, so the polling loop below ends on success or on failure.
			Action successHandler = () =>
			{
			    done = true;
			};
			Action<Exception> failureHandler = (e) =>
			{
			    error = e;
			    done = true;
			};

			// The catch turns exceptions thrown synchronously by Initialize into the same error
			// path the failure handler uses.
			try
            {
                AssetBundlesInstaller installer = new AssetBundlesInstaller();

                installer.Initialize(version,
                                    0,
                                    0,
                                    successHandler,
                                    failureHandler);

                if (_perfView != null) {
                    _perfView.AssetBundleService = Singleton<AssetBundleManager>.instance.AssetBundleService;
                    _perfView.DownloadService = Singleton<AssetBundleManager>.instance.DownloadService;
                }

            } catch (Exception e) {
                error = e;
                done = true;
			}
			
			while (!done) {
				yield return null;
			}

			if (error != null)
			{
				string errorMessage = string.Format("Error occured while re-initializing asset bundles: {0}", error);
				ServerErrorHandler.HandleAny(errorMessage);
				// Rolls back only if no newer reload changed the version in the meantime: previous
				// 5 with failed 6 returns to 5, but if another reload already set 7, it stays 7.
				if (_assetBundleVersion == version)
				{
					_assetBundleVersion = _previousAssetBundleVersion;
				}
				yield break;
			}

			// On success the scene stack is replaced with LoginScene, and then the loading popup
			// closes.
			SingletonUnit<SceneSystemController>.instance.Push(
				new SceneRequestModel("LoginScene", SceneRequestType.PushAndClearStack));

			loadingPopup.Controller.Close();
		}


		/// <summary>
		/// Destroys every singleton first, so loading scene 0 rebuilds startup with new service
		/// instances.
		/// </summary>
		public void Restart()
		{
			SingletonManager.DestroyAll();
			SceneManager.LoadScene(0, LoadSceneMode.Single);
		}
	}
}
