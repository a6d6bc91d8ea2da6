/*
 * Loads an asset together with its sub-assets from a bundle and hands back the ones asked for by
 * name, as a coroutine driven by repeated MoveNext calls. The first call takes a bundle reference
 * from the repository and listens for its progress; later calls yield until the bundle completes
 * or the operation is cancelled. The fields _reference, _request, _done and _cancelled carry the
 * state from one call to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
	internal partial class InstantiateSubAssetsOperation<T>
	{
		/// <summary>
		/// Steps as for a whole asset, then the asset is loaded with its sub-assets and those named
		/// are handed back in the order of the names; a name that matches no sub-asset is left out.
		/// GameObjects and Components are instantiated, at the position and rotation when given.
		/// </summary>
		bool IEnumerator.MoveNext() {
			if (_done) {
				return false;
			}
			if (_reference == null) {
				if (_cancelled) {
					return false;
				}
				_reference = _repository.Get(_assetDefinition.bundleDefinition, _priority);
				if (_reference.Resource.IsCompleted) {
					HandleProgressChanged(_reference.Resource, 1);
				}
				else {
					_reference.Resource.ProgressChanged += HandleProgressChanged;
				}
				return true;
			}
			else if (!_reference.Resource.IsCompleted && !_cancelled) {
				return true;
			}

			// Once an asynchronous load has started, the progress handler has already been
			// removed, so it is removed only on the first pass after the bundle completes.
			if (_request == null) {
				_reference.Resource.ProgressChanged -= HandleProgressChanged;
			}

			_error = _reference.Resource.Error;
			// A cancellation without an error ends quietly, with no completed action. A
			// cancellation after an error still reports that error.
			if (_error == null && _cancelled) {
				_done = true;
				_reference.Dispose();
				_reference = null;
				return false;
			}

			T[] results = null;
			if (_error == null) {
				try {
					var assetBundle = _reference.Resource.AssetBundle;
					var name = !string.IsNullOrEmpty(_assetDefinition.assetPath) ? _assetDefinition.assetPath : _assetDefinition.assetName;
					UnityEngine.Object[] assets;
					if (_loadAsynchronously) {
						// The first pass starts the load and yields; later passes poll isDone.
						if (_request == null) {
							_request = assetBundle.LoadAssetWithSubAssetsAsync(name, typeof(T));
							return true;
						}
						if (!_request.isDone) {
							return true;
						}
						assets = _request.allAssets;
					}
					else {
						assets = assetBundle.LoadAssetWithSubAssets(name, typeof(T));
					}

					if (assets == null || assets.Length == 0) {
						_error = new Exception(string.Format("Asset {0} not found in bundle {1}", name, _assetDefinition.bundleDefinition));
					}
					else {
						var found = new List<T>();
						foreach (var subAssetName in _subAssetNames) {
							// A name listed twice, such as ["a","a"], gives the same sub-asset
							// twice, instantiated separately.
							var subAsset = assets.OfType<T>().FirstOrDefault(a => a.name == subAssetName);
							if (subAsset != null) {
								found.Add(Instantiate(subAsset));
							}
						}
						results = found.ToArray();
					}
				}
				catch (Exception e) {
					_error = e;
				}
			}

			_done = true;
			// The finally block releases the reference even if the completed action throws.
			try {
				if (_completedAction != null) {
					_completedAction(_error, results);
				}
			}
			finally {
				_reference.Dispose();
				_reference = null;
			}
			return false;
		}

		T Instantiate(T asset) {
			if (!(asset is GameObject) && !(asset is Component)) {
				return asset;
			}
			if (_position.HasValue && _rotation.HasValue) {
				return UnityEngine.Object.Instantiate(asset, _position.Value, _rotation.Value);
			}
			return UnityEngine.Object.Instantiate(asset);
		}
	}
}
