/*
 * Holds the inputs and the running state of one asset instantiation. The object is stepped as an
 * IEnumerator in a coroutine and can be cancelled through ICancelableOperation.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
    /// <summary>
    /// 实例操作
    /// </summary>
    internal partial class InstantiateAssetOperation<T> : IEnumerator, ICancelableOperation where T : UnityEngine.Object
    {
        private readonly IAssetBundleRepository _repository;
        private readonly AssetDefinition _assetDefinition;
        private readonly bool _loadAsynchronously;
        private readonly AssetBundlePriorityType _priority;
        private readonly Action<float> _progressChangedAction;
        private readonly Action<Exception, T> _completedAction;

        /// <summary>
        /// Holds a bundle reference while the operation runs. Reset disposes it before clearing it.
        /// </summary>
        private IAssetBundleReference _reference;
        private AssetBundleRequest _request;
        private Exception _error;
        private bool _done;
        private bool _cancelled;
        /// <summary>
        /// Null means that no placement was given. The public constructors set either both values
        /// or neither.
        /// </summary>
        private Vector3? _position;
        private Quaternion? _rotation;

        /// <summary>
        /// 是否输出调试信息
        /// </summary>
        public bool verbose = false;

        /// <summary>
        /// Leaves position and rotation null, which marks the operation as having no placement.
        /// </summary>
        public InstantiateAssetOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception, T> completedAction) : this(repository, assetDefinition, loadAsynchronously, priority, progressChangedAction, completedAction, null, null)
        {
        }

        public InstantiateAssetOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception, T> completedAction, Vector3 position, Quaternion rotation) : this(repository, assetDefinition, loadAsynchronously, priority, progressChangedAction, completedAction, new Vector3?(position), new Quaternion?(rotation))
        {
        }

        /// <summary>
        /// Only stores its inputs. No loading starts until the enumerator is stepped.
        /// </summary>
        private InstantiateAssetOperation(IAssetBundleRepository repository, AssetDefinition assetDefinition, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressChangedAction, Action<Exception, T> completedAction, Vector3? position, Quaternion? rotation)
        {
            _repository = repository;
            _assetDefinition = assetDefinition;
            _loadAsynchronously = loadAsynchronously;
            _priority = priority;
            _progressChangedAction = progressChangedAction;
            _completedAction = completedAction;
            _position = position;
            _rotation = rotation;
        }

        /// <summary>
        /// Always yields null, which a Unity coroutine reads as "resume on the next frame".
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Disposes any held bundle reference before dropping it, then clears the request, the
        /// error and the done and cancelled flags. The readonly inputs are kept, so the same
        /// operation can be stepped again from the start.
        /// </summary>
        void IEnumerator.Reset()
        {
            if (_reference != null)
            {
                _reference.Dispose();
            }
            _reference = null;
            _request = null;
            _error = null;
            _done = false;
            _cancelled = false;
        }

        /// <summary>
        /// Only raises the flag; nothing is stopped or released here.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Ignores the resource argument and passes only the progress value to the caller's
        /// callback, if one was given.
        /// </summary>
        private void HandleProgressChanged(IAssetBundleResource r, float p)
        {
            if (_progressChangedAction != null)
            {
                _progressChangedAction(p);
            }
        }
    }
}
