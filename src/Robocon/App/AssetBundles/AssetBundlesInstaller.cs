/*
 * Holds serialized tuning values and passes them to AssetBundleManager.Initialize, together with a
 * base URL built from AppConfig.assetBundleBaseUrl and the asset version. The result is then
 * routed to either the success callback or the error callback.
 */
using System;
using BridaFen.Common.Singleton;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Serialization;

namespace BridaFen.Robocon.App.AssetBundles
{
	class AssetBundlesInstaller
	{
		[SerializeField]
		int _cacheCapacity;
		/// <summary>
		/// FormerlySerializedAs keeps values that were saved under the field's earlier serialized
		/// name.
		/// </summary>
		[FormerlySerializedAs("_concurency")]
		[SerializeField]
		int _concurrency = 20;
		[SerializeField]
		int _cleanupWarningPeriod = 20;
		[SerializeField]
		int _autoCleanupTreshold = 100;
		[FormerlySerializedAs("_cacheExpirationTreshold")]
		[SerializeField]
		float _cacheExpirationThreshold = 30;
		[SerializeField]
		int _cacheSpringThreshold = 30;
		[SerializeField]
		float _cacheSpringStiffness = .5f;

		Action _onSuccessCallback;
		Action<Exception> _onErrorCallback;

		public void Initialize(int assetVersion, uint indexCRC, uint manifestCRC, Action successCallback, Action<Exception> errorCallback)
		{
			// Asset version 42 gives the configured base URL followed by "/42".
			string baseURL = string.Format("{0}/{1}", AppConfig.assetBundleBaseUrl, assetVersion);
			_onSuccessCallback = successCallback;
			_onErrorCallback = errorCallback;

			AssetBundleManager.instance.Initialize(baseURL, indexCRC, manifestCRC, _concurrency, _cacheCapacity, _cacheExpirationThreshold,
												   _cacheSpringThreshold, _cacheSpringStiffness, _cleanupWarningPeriod, _autoCleanupTreshold, OnComplete);
		}
		/// <summary>
		/// Runs exactly one of the stored callbacks per result: the error callback when e is set,
		/// otherwise the success callback.
		/// </summary>
		void OnComplete(Exception e)
		{
			if(e != null)
			{
				if(_onErrorCallback != null)
				{
					_onErrorCallback(e);
				}
				return;
			}
			if(_onSuccessCallback != null)
			{
				_onSuccessCallback();
			}	
		}
	}
}
