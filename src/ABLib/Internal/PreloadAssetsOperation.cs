/*
 * Loads the bundles of several asset definitions side by side without touching their contents, as
 * a stepped IEnumerator. The first MoveNext requests every bundle, and later steps return true
 * until all pending ones finish. The final step fills one error slot per definition in input
 * order, releases every reference, and hands the error array to the completion callback; a null
 * slot means that bundle loaded. Cancelling releases the references and ends without the callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
	internal class PreloadAssetsOperation : IEnumerator, ICancelableOperation {
		readonly IAssetBundleRepository _repository;
		readonly AssetDefinition[] _assetDefinitions;
		readonly AssetBundlePriorityType _priority;
		readonly Action<float> _progressChangedAction;
		readonly Action<Exception[]> _completedAction;
		IAssetBundleReference[] _references;
		Exception[] _errors;
		bool _done;
		bool _cancelled;

		public PreloadAssetsOperation(IAssetBundleRepository repository, AssetDefinition[] assetDefinitions, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception[]> completedAction) {
			_repository = repository;
			_assetDefinitions = assetDefinitions;
			_errors = new Exception[_assetDefinitions.Length];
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
			if (_references != null) {
				foreach (var r in _references) {
					if (r == null) {
						continue;
					}
					r.Resource.ProgressChanged -= HandleProgressChanged;
					r.Dispose();
				}
				_references = null;
			}
			_errors = null;
			_done = false;
			_cancelled = false;
		}
		bool IEnumerator.MoveNext() {
			if (_done) {
				return false;
			}
			if (_references == null) {
				if (_cancelled) {
					return false;
				}
				// A null slot marks a bundle that has already finished and been released, so the
				// waiting and cleanup loops skip it.
				_references = new IAssetBundleReference[_assetDefinitions.Length];
				for (int i = 0; i < _assetDefinitions.Length; ++i) {
					SetupReference(i);
				}
				return true;
			}
			if (_cancelled) {
				foreach (var r in _references) {
					if (r == null) {
						continue;
					}
					r.Resource.ProgressChanged -= HandleProgressChanged;
					r.Dispose();
				}
				_references = null;
				return false;
			}
			foreach (var r in _references) {
				if (r == null) {
					continue;
				}
				if (!r.Resource.IsCompleted) {
					return true;
				}
			}
			for (int i = 0; i < _references.Length; ++i) {
				if (_references[i] == null) {
					continue;
				}
				_errors[i] = _references[i].Resource.Error;
				_references[i].Resource.ProgressChanged -= HandleProgressChanged;
				_references[i].Dispose();
			}
			_references = null;
			if (_completedAction != null) {
				_completedAction(_errors);
			}
			return false;
		}

		void HandleProgressChanged(IAssetBundleResource r, float p) {
			float progress;
			if (_references == null)
			{
				progress = 1;
			}
			else
			{
				var total = 0f;
				foreach (var t in _references)
				{
					// Progress is the average over all definitions, with finished slots counted as
					// 1. With four definitions, one done and the rest at 0.5, 0.2 and 0, the
					// callback gets 1.7 / 4 = 0.425.
					total += t != null ? t.Resource.Progress : 1f;
				}
				progress = total / _references.Length;
			}
			if (_progressChangedAction != null) {
				_progressChangedAction(progress);
			}
		}

		void SetupReference(int index) {
			var reference = _repository.Get(_assetDefinitions[index].bundleDefinition, _priority);
			// For a bundle that is already loaded, its error is taken at once and its reference
			// released, and the progress callback receives 1 for that bundle alone.
			if (reference.Resource.IsCompleted)
			{
				if (_progressChangedAction != null) { _progressChangedAction(1); }
				_errors[index] = reference.Resource.Error;
				reference.Dispose();
				_references[index] = null;
			}
			else
			{
				reference.Resource.ProgressChanged += HandleProgressChanged;
				_references[index] = reference;
			}
		}

		public void Cancel() {
			_cancelled = true;
		}
	}
}
