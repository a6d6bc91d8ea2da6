/*
 * Loads asset bundles, assets and scenes through a bundle service that it builds and owns, and
 * keeps counters of active downloads, held bundles and loads. Initialize starts a coroutine that
 * waits out any running cleanup, disposes an earlier setup and unloads unused Unity assets. It
 * then loads an embedded file cache and builds an MRU cache, a download service and finally the
 * bundle service, whose callback sets Initialized. Load methods forward the descriptor's bundle
 * and asset names to that service and turn thrown exceptions into callback errors. A cleanup
 * coroutine runs when the load counter reaches its threshold or a memory warning arrives, and
 * Update advances the cache each frame unless it is paused.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using BridaFen.ABLib;
using BridaFen.Common.Singleton;
using BridaFen.DownloadModule;
using BridaFen.DownloadModule.WWW;
using BridaFen.NativeMemoryStat;
using BridaFen.PerfLib.Profiling;
using UnityEngine;
using BridaFen.CacheModule;
using Debug = UnityEngine.Debug;

namespace BridaFen.Robocon.App.AssetBundles
{
	/// <summary>
	/// Manages loading and unloading of asset bundles.
	/// </summary>
	[Inspect]
	public class AssetBundleManager : Singleton<AssetBundleManager>
	{
		#region Private fields

		/// <summary>
		/// Set only in the service-creation callback of InitializeCoroutine and cleared by Dispose;
		/// the load methods treat null as not initialized.
		/// </summary>
		[Inspect]
		IAssetBundleService _assetBundleService;
		IDownloadService _downloadService;
		/// <summary>
		/// One instance is shared: it is handed to the bundle service, advanced by Update and freed
		/// by CleanupCoroutine when clearing is requested.
		/// </summary>
		MRUCache<string,IAssetBundleResource> _cache;
		/// <summary>
		/// True from after the cleanup wait until the service callback or the catch block ends;
		/// Initialize refuses a new call while it is set.
		/// </summary>
		bool _initializing;
		/// <summary>
		/// Both come from Initialize: LoadAssetCount is taken modulo the period on each load, and a
		/// finished load that finds the count at or above the threshold starts Cleanup.
		/// </summary>
		int _cleanupWarningPeriod;
		int _autoCleanupTreshold;

		/// <summary>
		/// True while CleanupCoroutine awaits Resources.UnloadUnusedAssets; another cleanup then
		/// returns at once, and InitializeCoroutine polls it each frame before resetting.
		/// </summary>
		[Inspect]
		bool _cleaningUp;
		#endregion

		#region Public Properties

		public IAssetBundleService AssetBundleService { get { return _assetBundleService; } }

		public IDownloadService DownloadService { get { return _downloadService; } }

		/// <summary>
		/// True only after the bundle service was created without error; Dispose sets it back to
		/// false.
		/// </summary>
		public bool Initialized { get; private set; }


		/// <summary>
		/// While true, Update stops calling Tick, so the cache receives no elapsed time.
		/// </summary>
		[Inspect]
		public bool IsCachePaused { get; set; }

		/// <summary>
		/// Counts InstantiateAsset and LoadScene calls since the last cleanup; preloads are not
		/// counted.
		/// </summary>
		[Inspect]
		public int LoadAssetCount { get; private set; }

		/// <summary>
		/// Raised by HandleAssetBundleAdded and lowered by HandleAssetBundleReturned.
		/// </summary>
		[Inspect]
		public int ActiveAssetBundleCount { get; private set; }

		/// <summary>
		/// Queued download requests that have not completed yet.
		/// </summary>
		[Inspect]
		public int ActiveDownloadCount { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns at once; the result arrives through callback, with null meaning success. It
		/// throws only while an earlier initialization is still in progress.
		/// </summary>
		public void Initialize(string baseURL, uint indexCRC, uint manifestCRC, int concurrency, int cacheCapacity, float cacheExpirationTreshold, int cacheSpringThreshold, float cacheSpringStiffness, int cleanupWarningPeriod, int autoCleanupTreshold, Action<Exception> callback)
		{
			if(_initializing)
				throw new Exception("Already initializing!"); 

			StartCoroutine(InitializeCoroutine(baseURL, indexCRC, manifestCRC, concurrency, cacheCapacity, cacheExpirationTreshold, 
				cacheSpringThreshold, cacheSpringStiffness, cleanupWarningPeriod, autoCleanupTreshold, callback));
		}

		protected override void OnDestroy()
		{
			// Releases the services and removes the event handlers before the base teardown runs.
			Dispose();
			base.OnDestroy();

			
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Unsubscribes from the repository and memory monitor before disposing the services, so no
		/// handler runs against a disposed service. Does nothing unless Initialized or _initializing is true.
		/// </summary>
		void Dispose()
		{
			if(Initialized || _initializing)
			{
				if(_assetBundleService != null)
				{
					if(_assetBundleService.AssetBundleRepository != null)
					{
						_assetBundleService.AssetBundleRepository.AssetBundleAdded -= HandleAssetBundleAdded;
						_assetBundleService.AssetBundleRepository.AssetBundleReturned -= HandleAssetBundleReturned;
					}
					_assetBundleService.Dispose();
				}
				_assetBundleService = null;

				if(_downloadService != null)
				{
					_downloadService.Dispose();
				}
				_downloadService = null;

				_cache = null;

				if (MemoryMonitor.IsInstantiated())
					MemoryMonitor.instance.OnDidReceiveMemoryWarning -= HandleLowMemoryWarning;

				Initialized = false;
			}
		}

		IEnumerator InitializeCoroutine(string baseURL, uint indexCRC, uint manifestCRC, int concurrency, int cacheCapacity, float cacheExpirationTreshold, int cacheSpringThreshold, float cacheSpringStiffness, int cleanupWarningPeriod, int autoCleanupTreshold, Action<Exception> callback)
		{

			// Polls once per frame until a running CleanupCoroutine clears _cleaningUp; the timer
			// measures that wait.
			Recorder.StartTimer("WaitOnCleanup", 3, "AssetBundle");
			if(_cleaningUp)
			{
				do { yield return null;} while(_cleaningUp);
			}
			Recorder.StopTimer("WaitOnCleanup", 3, "AssetBundle");

			// Set before Dispose so that Dispose's guard passes even when an earlier setup left
			// Initialized false.
			_initializing = true;

			

			Recorder.StartTimer("Reset", 3, "AssetBundle");

			// reset first just in case this is a reinitialization
			Dispose();
			// unload unused assets before downloading
			yield return Resources.UnloadUnusedAssets();
		

			Recorder.StopTimer("Reset", 3, "AssetBundle");


			_cleanupWarningPeriod = cleanupWarningPeriod;
			_autoCleanupTreshold = autoCleanupTreshold;


			// Added after Dispose has removed any earlier subscription, so a reinitialization
			// leaves a single handler.
			MemoryMonitor.instance.OnDidReceiveMemoryWarning += HandleLowMemoryWarning;

			Recorder.StartTimer("LoadEmbededCache", 3, "AssetBundle");
			// The factory reports through a callback; these locals capture its result, and the
			// loop below yields one frame at a time until it fires.
			EmbeddedFileCache embeddedFileCache = null;
			bool embeddedFileCacheDone = false;
			Exception embeddedFileCacheError = null;
			EmbeddedFileCache.Factory.Create(this, AssetBundleLoadConfiguration.EmbeddedAssetBundleCacheBaseDirectory, AssetBundleLoadConfiguration.EmbeddedAssetBundleCacheIndexFilePath, AssetBundleLoadConfiguration.IsEmbeddedAssetBundleCacheIndexFileCompressed,
			                                  (e,c) =>{
				embeddedFileCacheError = e;
				embeddedFileCache =  c;
				embeddedFileCacheDone = true;
			}
				,false);
			while(!embeddedFileCacheDone)
			{
				yield return null;
			}
			Recorder.StopTimer("LoadEmbededCache", 3, "AssetBundle");
			try
			{
				// From here on, a synchronous throw disposes the partial state and reaches
				// callback through the catch; errors from service creation arrive in the lambda
				// instead.
				_cache = new MRUCache<string,IAssetBundleResource>(cacheCapacity, cacheExpirationTreshold, cacheSpringThreshold, cacheSpringStiffness);
				// create service
				_downloadService = BridaFen.DownloadModule.WWW.DownloadService.Factory.Create(gameObject, embeddedFileCache, concurrency, 0.25f, 100u); 
				// Every request this service queues passes through HandleRequestQueued, which
				// keeps ActiveDownloadCount and the download timers.
				_downloadService.RequestQueued += HandleRequestQueued;

				// create asset bundle service
				Recorder.StartTimer("CreateService", 3, "AssetBundle");
				// The cache built above goes to the bundle service, and the service is stored only
				// when its callback reports no error.
				AssetBundleServiceFactory.Create(this, _downloadService, baseURL, indexCRC, manifestCRC, _cache, 10, false, (e,s)=>{
					Recorder.StopTimer("CreateService", 3, "AssetBundle");
					// On failure the caller's callback runs first, and _initializing stays true
					// until Dispose has run, so its guard still releases the download service and
					// the memory-warning handler.
					if(e != null)
					{
                        if (callback != null)
                        {
                            callback(e);
                        }
                        Dispose();
                        Initialized = false;
						_initializing = false;
						return;
					}
					_assetBundleService = s;
					if(_assetBundleService.AssetBundleRepository != null)
					{
						_assetBundleService.AssetBundleRepository.AssetBundleAdded += HandleAssetBundleAdded;
						_assetBundleService.AssetBundleRepository.AssetBundleReturned += HandleAssetBundleReturned;
					}
					
                    // callback(null) runs before Initialized is set, so a callback that checks
                    // Initialized still sees false; the load methods check _assetBundleService,
                    // which is already set.
                    if (callback != null)
                    {
                        callback(null);
                    }
                    Initialized = true;
					_initializing = false;
				});
				
			}
			catch(Exception error)
			{
				// Dispose runs while _initializing is still true, so its guard passes and the
				// partial services are released.
				Dispose();
				_initializing = false;
				if(callback != null)
					callback(error);
            }
		}

		/// <summary>
		/// Each queued request raises ActiveDownloadCount by one and lowers it once: at once if the
		/// request is already complete, otherwise in its Completed handler. The start event is
		/// logged right away if the request has already started, else when it starts.
		/// </summary>
		void HandleRequestQueued(IDownloadRequest request)
		{
			ActiveDownloadCount++;

			Recorder.StartTimer(request.URL, 4, "Download");
			if(request.IsCompleted)
			{
				ActiveDownloadCount--;
				Recorder.StopTimer(request.URL, 4, "Download");
			}
			else
			{
				Action startedAction = () =>
				{
					Recorder.RecordEvent(string.Format("{0} Started", request.URL), 4, "Download");
				};
				if(!request.IsStarted)
				{
					request.Started += startedAction;
				}
				else
				{
					startedAction();
				}
				request.Completed += (e, resource) => 
				{
					ActiveDownloadCount--;
					Recorder.StopTimer(request.URL, 4, "Download");
				};
			}
		}

		/// <summary>
		/// The timer is keyed by bundle.ToString(), so the Added and Returned events for one bundle
		/// start and stop the same timer.
		/// </summary>
		void HandleAssetBundleAdded(AssetBundleDefinition bundle)
		{
			ActiveAssetBundleCount++;
			Recorder.StartTimer(bundle.ToString(), 3, "AssetBundle");
		}

		void HandleAssetBundleReturned(AssetBundleDefinition bundle)
		{
			ActiveAssetBundleCount--;
			Recorder.StopTimer(bundle.ToString(), 3, "AssetBundle");
		}

		#region PreloadAsset

		/// <summary>
		/// Any exception thrown while starting the preload, including the one from a null service
		/// before initialization, goes to callback, and the method returns null.
		/// </summary>
		public ICancelableOperation PreloadAsset<T>(AssetDescriptor asset, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
		{
			try
			{
				return _assetBundleService.PreloadAsset<T>(asset.bundleName, asset.assetName, priority, progressCallback, callback);
			}
			catch(Exception error)
			{
				if(callback != null)
					callback(error);
				return null;
			}
		}

		/// <summary>
		/// Repeats T once per descriptor so that the per-type overload can be reused.
		/// </summary>
		public ICancelableOperation PreloadAssets<T>(AssetDescriptor[] assets, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
		{
			var types = new Type[assets.Length];
			var type = typeof(T);

			for(int i = 0; i < types.Length; i++)
				types[i] = type;

			return PreloadAssets(assets, types, priority, progressCallback, callback);
		}

		/// <summary>
		/// On a synchronous failure every asset gets the same exception: 3 assets give an array of
		/// 3 identical entries, and a null assets array gives an empty array.
		/// </summary>
		public ICancelableOperation PreloadAssets(AssetDescriptor[] assets, Type[] assetTypes, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
		{
			try
			{
				var bundles = assets.Select(d => d.bundleName).ToArray();
				var names = assets.Select(d => d.assetName).ToArray();
				return _assetBundleService.PreloadAssets(bundles, names, assetTypes, priority, progressCallback, callback);
			}
			catch(Exception error)
			{
				var assetCount = assets == null ? 0 : assets.Length;

				if(callback != null)
				{
					var errors = new Exception[assetCount];
					for(var i = 0; i < errors.Length; i++)
						errors[i] = error;

					callback(errors);
				}
				return null;
			}
		}

		#endregion

		#region Instantiate Asset
		/// <summary>
		/// Spawns at the origin with no rotation; through the overload chain, loadAsynchronously is
		/// false.
		/// </summary>
		public ICancelableOperation InstantiateAsset<T>(AssetDescriptor asset, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
		{
			return InstantiateAsset<T>(asset, priority, progressCallback, callback, Vector3.zero, Quaternion.identity);
		}

		public ICancelableOperation InstantiateAsset<T>(AssetDescriptor asset, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
		{
			return InstantiateAsset<T>(asset, loadAsynchronously, priority, progressCallback, callback, Vector3.zero, Quaternion.identity);
		}

		public ICancelableOperation InstantiateAsset<T>(AssetDescriptor asset, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
		{
			return InstantiateAsset(asset, false, priority, progressCallback, callback, position, rotation);
		}

		public ICancelableOperation InstantiateAsset<T>(AssetDescriptor asset, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
		{
			try
			{
				// Thrown inside the try, so a caller that passes a callback receives the error
				// there instead of an exception.
				if(_assetBundleService == null)
					throw new InvalidOperationException("AssetBundleService not initialized.");

				// With a _cleanupWarningPeriod of zero, this modulo throws DivideByZeroException,
				// which the catch below reports through callback.
				if(++LoadAssetCount % _cleanupWarningPeriod == 0)
				{
				}

				// The wrapped callback runs the caller's callback first and then the cleanup
				// check. With a threshold of 100, the load that made the count 100 starts Cleanup
				// when it finishes, and the cleanup resets the count to 0.
				return _assetBundleService.InstantiateAsset<T>(asset.bundleName, asset.assetName, loadAsynchronously, priority, progressCallback, (exception, a) =>
				{
					if(callback != null)
						callback(exception, a);
					if(LoadAssetCount >= _autoCleanupTreshold)
						Cleanup();
				}, position, rotation);
			}
			catch(Exception error)
			{
				if(callback != null)
					callback(error, null);
				return null;
			}
		}
		#endregion

		#region PreloadScene

		/// <summary>
		/// Failures are reported the same way as in PreloadAsset: through callback, with a null
		/// return.
		/// </summary>
		public ICancelableOperation PreloadScene(AssetDescriptor asset, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
		{
			try
			{
				return _assetBundleService.PreloadScene(asset.bundleName, asset.assetName, priority, progressCallback, callback);
			}
			catch(Exception error)
			{
				if(callback != null)
					callback(error);
				return null;
			}
		}

		/// <summary>
		/// Spreads a synchronous error over one entry per scene, as PreloadAssets does.
		/// </summary>
		public ICancelableOperation PreloadScenes(AssetDescriptor[] assets, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
		{
			try
			{
				var bundles = assets.Select(d => d.bundleName).ToArray();
				var names = assets.Select(d => d.assetName).ToArray();
				return _assetBundleService.PreloadScenes(bundles, names, priority, progressCallback, callback);
			}
			catch(Exception error)
			{
				var assetCount = assets == null ? 0 : assets.Length;

				if(callback != null)
				{
					var errors = new Exception[assetCount];
					for(var i = 0; i < errors.Length; i++)
						errors[i] = error;

					callback(errors);
				}
				return null;
			}
		}
		#endregion

		#region LoadScene
		/// <summary>
		/// Loads synchronously.
		/// </summary>
		public ICancelableOperation LoadScene(AssetDescriptor asset, bool additive, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception> callback)
		{
			return LoadScene(asset, additive, false, priority, progressCallback, callback);
		}

		/// <summary>
		/// With no service, the error goes to callback if one is given; without a callback it
		/// throws, so the caller still learns of it.
		/// </summary>
		public ICancelableOperation LoadScene(AssetDescriptor asset, bool additive, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception> callback)
		{
			if(_assetBundleService == null)
			{
				if(callback != null)
				{
					callback(new Exception("AssetBundleService not initialized."));

				}
				else
				{
					throw new InvalidOperationException();
				}
				return null;
			}

			// Unlike in InstantiateAsset, the count is raised outside the try, so an exception
			// here reaches the caller rather than callback.
			if(++LoadAssetCount % _cleanupWarningPeriod == 0)
			{
			}

			try
			{
				return _assetBundleService.LoadScene(asset.bundleName, asset.assetName, additive, loadAsynchronously, priority, progressCallback, e =>
				{
					if(callback != null)
						callback(e);
					if(LoadAssetCount >= _autoCleanupTreshold)
						Cleanup();
				});
			}
			catch(Exception error)
			{
				if(callback != null)
					callback(error);

				return null;
			}
		}
		#endregion

		/// <summary>
		/// Uses unscaled time, so the time scale has no effect on the cache; nothing happens before
		/// initialization or while paused.
		/// </summary>
		void Update()
		{
			if(_cache == null)
			{
				return;
			}
			if(IsCachePaused) return;

			_cache.Tick(Time.unscaledDeltaTime);
		}

		void HandleLowMemoryWarning()
		{
			// A memory warning runs a cleanup without clearing the cache, then forces a managed
			// garbage collection once the unload is done.
			Cleanup(() => { GC.Collect(); });
		}

		public void Cleanup(Action callback = null)
		{
			Cleanup(false, callback);
		}

		public void Cleanup(bool clearCache, Action callback = null)
		{
			StartCoroutine(CleanupCoroutine(clearCache, callback));
		}

		/// <summary>
		/// A call made while another cleanup is running does not wait: its callback runs at once.
		/// The count is reset at the start, so loads that finish during the unload count toward the
		/// next threshold.
		/// </summary>
		IEnumerator CleanupCoroutine(bool clearCache, Action callback)
		{
			if(_cleaningUp)
			{
				if(callback != null)
				{
					callback();
				}
				yield break;
			}	
			_cleaningUp = true;
			LoadAssetCount = 0;

			// Only when requested; cleanups started by the load count or by a memory warning keep
			// the cache contents.
			if(clearCache)
			{
				_cache.Free(0, true);
			}

			// _cleaningUp stays true through this await, which also holds back
			// InitializeCoroutine.
			yield return Resources.UnloadUnusedAssets();
			_cleaningUp = false;
			if(callback != null)
			{
				callback();
			}
		}


		#endregion
	}
}
