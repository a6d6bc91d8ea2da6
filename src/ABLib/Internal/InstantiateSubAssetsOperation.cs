/*
 * Carries the state of a cancelable operation on named sub-assets of one asset definition, which
 * completes with an array of T. It is stepped as an IEnumerator whose Current is always null. Both
 * public constructors funnel into the private one and differ only in whether a position and
 * rotation are given. Reset releases the bundle reference and clears the flags so stepping can
 * start over. Cancel only raises a flag for the stepping code to read.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace BridaFen.ABLib.Internal
{
	internal partial class InstantiateSubAssetsOperation<T> : IEnumerator, ICancelableOperation where T : UnityEngine.Object {
		readonly IAssetBundleRepository _repository;
		readonly AssetDefinition _assetDefinition;
		readonly string[] _subAssetNames;
		readonly Type[] _subAssetTypes;
		readonly bool _loadAsynchronously;
		readonly AssetBundlePriorityType _priority;
		readonly Action<float> _progressChangedAction;
		readonly Action<Exception, T[]> _completedAction;

		IAssetBundleReference _reference;
		AssetBundleRequest _request;
		Exception _error;
		bool _done;
		bool _cancelled;
		/// <summary>
		/// These are null when the operation is built without a pose, and the second constructor
		/// always sets both together.
		/// </summary>
		Vector3? _position;
		Quaternion? _rotation;

		public bool verbose = false;

		public InstantiateSubAssetsOperation(
			IAssetBundleRepository repository, 
			AssetDefinition assetDefinition, 
			string[] subAssetNames, 
			bool loadAsynchronously, 
			AssetBundlePriorityType priority, 
			Action<float> progressChangedAction, 
			Action<Exception, T[]> completedAction
            )

			: this(
			repository,
			assetDefinition,
			subAssetNames,
			loadAsynchronously,
			priority,
			progressChangedAction,
			completedAction,
			null,
			null
		)
		{
		}

		public InstantiateSubAssetsOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction,Action<Exception, T[]> completedAction, Vector3 position, Quaternion rotation)
			: this(
			repository,
			assetDefinition,
			subAssetNames,
			loadAsynchronously,
			priority,
			progressChangedAction,
			completedAction,
			new Vector3?(position),
			new Quaternion?(rotation)
		)
		{
		}

		private InstantiateSubAssetsOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception, T[]> completedAction, Vector3? position, Quaternion? rotation) {
			_repository = repository;
			_assetDefinition = assetDefinition;
			_subAssetNames = subAssetNames;
			_loadAsynchronously = loadAsynchronously;
			_priority = priority;
			_progressChangedAction = progressChangedAction;
			_completedAction = completedAction;
			_position = position;
			_rotation = rotation;
		}

		object IEnumerator.Current {
			get {
				return null;
			}
		}
		void IEnumerator.Reset() {
			if (_reference != null) {
				// The reference is disposed before the field is cleared, because nulling the field
				// alone would never call Dispose on it.
				_reference.Dispose();
			}
			_reference = null;
			_request = null;
			_error = null;
			_done = false;
			_cancelled = false;
		}
		public void Cancel() {
			_cancelled = true;
		}

		/// <summary>
		/// The resource argument is ignored. Only the fraction is forwarded, and only when a
		/// progress callback was supplied.
		/// </summary>
		void HandleProgressChanged(IAssetBundleResource r, float p) {
			if (_progressChangedAction != null) {
				_progressChangedAction(p);
			}
		}
	}
}
