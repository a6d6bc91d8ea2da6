using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
    internal partial class InstantiateAssetOperation<T>
    {
        /// <summary>
        /// Steps: take a reference on the bundle, wait for it, load the asset (over a frame when
        /// loading asynchronously), then hand it back: a GameObject or Component is instantiated,
        /// at the position and rotation when they were given; other assets are handed back as
        /// loaded. The completed action runs at most once, and never after cancellation. The
        /// reference is always disposed when the operation ends.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            if (_done)
            {
                return false;
            }
            if (_reference == null)
            {
                if (_cancelled)
                {
                    return false;
                }
                _reference = _repository.Get(_assetDefinition.bundleDefinition, _priority);
                // A bundle that has already finished loading raises no further progress events,
                // so full progress is reported at once.
                if (_reference.Resource.IsCompleted)
                {
                    HandleProgressChanged(_reference.Resource, 1);
                }
                else
                {
                    _reference.Resource.ProgressChanged += HandleProgressChanged;
                }
                return true;
            }
            else if (!_reference.Resource.IsCompleted && !_cancelled)
            {
                return true;
            }

            if (_request == null)
            {
                _reference.Resource.ProgressChanged -= HandleProgressChanged;
            }

            // A load error wins over cancellation and is still reported.
            _error = _reference.Resource.Error;
            if (_error == null && _cancelled)
            {
                _done = true;
                _reference.Dispose();
                _reference = null;
                return false;
            }

            T result = null;
            if (_error == null)
            {
                try
                {
                    var assetBundle = _reference.Resource.AssetBundle;
                    // The path found in the index is the surest name; a definition without one
                    // is looked up by its asset name.
                    var name = !string.IsNullOrEmpty(_assetDefinition.assetPath) ? _assetDefinition.assetPath : _assetDefinition.assetName;
                    UnityEngine.Object asset;
                    if (_loadAsynchronously)
                    {
                        if (_request == null)
                        {
                            _request = assetBundle.LoadAssetAsync(name, typeof(T));
                            return true;
                        }
                        if (!_request.isDone)
                        {
                            return true;
                        }
                        asset = _request.asset;
                    }
                    else
                    {
                        asset = assetBundle.LoadAsset(name, typeof(T));
                    }

                    var typed = asset as T;
                    if (typed == null)
                    {
                        _error = new Exception(string.Format("Asset {0} of type {1} not found in bundle {2}", name, typeof(T).FullName, _assetDefinition.bundleDefinition));
                    }
                    else
                    {
                        result = Instantiate(typed);
                    }
                }
                catch (Exception e)
                {
                    _error = e;
                }
            }

            _done = true;
            try
            {
                if (verbose)
                {
                    Debug.Log(string.Format("[InstantiateAssetOperation] {0}: {1}", _assetDefinition, _error != null ? _error.Message : "done"));
                }
                if (_completedAction != null)
                {
                    _completedAction(_error, result);
                }
            }
            finally
            {
                _reference.Dispose();
                _reference = null;
            }
            return false;
        }

        private T Instantiate(T asset)
        {
            if (!(asset is GameObject) && !(asset is Component))
            {
                return asset;
            }
            if (_position.HasValue && _rotation.HasValue)
            {
                return UnityEngine.Object.Instantiate(asset, _position.Value, _rotation.Value);
            }
            return UnityEngine.Object.Instantiate(asset);
        }
    }
}
