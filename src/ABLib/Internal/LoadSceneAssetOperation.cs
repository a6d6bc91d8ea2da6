/*
 * Loads a scene from an asset bundle as a stepped IEnumerator. The first MoveNext asks the
 * repository for the bundle, and later calls return true while it is still loading. The step after
 * that finds the scene in the bundle and loads it, either synchronously or through
 * SceneManager.LoadSceneAsync. The completion callback receives a bundle error, a not-found error,
 * a load exception or null, and the reference is disposed when the operation ends. _done stops any
 * later MoveNext from repeating the work.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BridaFen.ABLib.Internal
{
	internal class LoadSceneAssetOperation : IEnumerator, ICancelableOperation {
		readonly IAssetBundleRepository _repository;
		readonly AssetDefinition _assetDefinition;
		readonly bool _loadAdditive;
		readonly bool _loadAsynchronously;
		readonly AssetBundlePriorityType _priority;
		readonly Action<float> _progressChangedAction;
		readonly Action<Exception> _completedAction;
		IAssetBundleReference _reference;
		AsyncOperation _loadSceneAsyncOp;
		Exception _error;
		bool _done;
		bool _cancelled;

		public LoadSceneAssetOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, bool loadAdditive, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception> completedAction) {
			_repository = repository;
			_assetDefinition = assetDefinition;
			_loadAdditive = loadAdditive;
			_loadAsynchronously = loadAsynchronously;
			_priority = priority;
			_progressChangedAction = progressChangedAction;
			_completedAction = completedAction;
		}

		object IEnumerator.Current {
			get {
				return null;
			}
		}
		void IEnumerator.Reset() {
			if (_reference != null) {
				_reference.Dispose();
			}
			_loadSceneAsyncOp = null;
			_reference = null;
			_error = null;
			_done = false;
			_cancelled = false;
		}
		bool IEnumerator.MoveNext() {
			if (_done) {
				return false;
			}
			if (_reference == null) {
				// A cancel before the first step ends the operation without touching the
				// repository or invoking the completion callback.
				if (_cancelled) {
					return false;
				}
				_reference = _repository.Get(_assetDefinition.bundleDefinition, _priority);
				// A bundle that is already loaded gets a single progress report of 1 instead of a
				// ProgressChanged subscription.
				if (_reference.Resource.IsCompleted)
				{
					if (_progressChangedAction != null) { _progressChangedAction(1); }
				}
				else
				{
					_reference.Resource.ProgressChanged += (r, p) => {
						if (_progressChangedAction != null) { _progressChangedAction(p); }
					};
				}
				return true;
			}
			else if (!_reference.Resource.IsCompleted && !_cancelled) {
				return true;
			}

			// A bundle error is reported even if a cancel also arrived. The finally block releases
			// the reference even when the callback throws.
			_error = _reference.Resource.Error;
			if (_error != null) {
				_done = true;
				try {
					if (_completedAction != null) {
						_completedAction(_error);
					}
				} finally {
					_reference.Dispose();
					_reference = null;
				}
				return false;
			}
			else if (_cancelled) {
				_done = true;
				_reference.Dispose();
				_reference = null;
				return false;
			}

			var assetBundle = _reference.Resource.AssetBundle;
			if (_loadAsynchronously) {
				if (_loadSceneAsyncOp == null) {
					// start
					var paths = assetBundle.GetAllScenePaths();
					foreach (var fullPath in paths) {
						var lastPath = Path.GetFileNameWithoutExtension(fullPath);
						// With a non-empty asset name, the scene's file name without extension is
						// compared ignoring case, so "Assets/Scenes/Level1.unity" matches
						// "level1". Otherwise the full path must equal the asset path. The first
						// match wins.
						var condition = !string.IsNullOrEmpty(_assetDefinition.assetName) ? lastPath.Equals(_assetDefinition.assetName, StringComparison.OrdinalIgnoreCase) : fullPath.Equals(_assetDefinition.assetPath, StringComparison.OrdinalIgnoreCase);
						if (condition){
							if (_loadAdditive) {
								_loadSceneAsyncOp = SceneManager.LoadSceneAsync (lastPath, LoadSceneMode.Additive);
							} else {
								_loadSceneAsyncOp = SceneManager.LoadSceneAsync (lastPath, LoadSceneMode.Single);
							}
							break;
						}
					}

					if (_loadSceneAsyncOp == null)
					{
						_error = new Exception(string.Format("Scene {0} not found in bundle {1}", _assetDefinition.assetName ?? _assetDefinition.assetPath, _assetDefinition.bundleDefinition));
					}
				}
				// The load is started only once, and later steps just poll isDone. If no scene
				// matched, control falls through to completion with _error already set.
				if (_loadSceneAsyncOp != null && !_loadSceneAsyncOp.isDone) {
					return true;
				}
			}
			else {
				try {
					var paths = assetBundle.GetAllScenePaths();
					var b = false;
					foreach (var fullPath in paths) {
						var lastPath = Path.GetFileNameWithoutExtension(fullPath);
						var condition = !string.IsNullOrEmpty(_assetDefinition.assetName) ? lastPath.Equals(_assetDefinition.assetName, StringComparison.OrdinalIgnoreCase) : fullPath.Equals(_assetDefinition.assetPath, StringComparison.OrdinalIgnoreCase);
						if (condition){
							if (_loadAdditive) {
								SceneManager.LoadScene (lastPath, LoadSceneMode.Additive);
							} else {
								SceneManager.LoadScene (lastPath, LoadSceneMode.Single);
							}
							b = true;
							break;
						}
					}

					if (!b)
					{
						_error = new Exception(string.Format("Scene {0} not found in bundle {1}", _assetDefinition.assetName ?? _assetDefinition.assetPath, _assetDefinition.bundleDefinition));
					}
				}catch (Exception e) {
					_error = e;
				}
			}

			_done = true;
			try {
				if (_completedAction != null) {
					_completedAction(_error);
				}
			} finally {
				_reference.Dispose();
				_reference = null;
			}
			return false;
		}
		public void Cancel() {
			_cancelled = true;
		}
	}
}
