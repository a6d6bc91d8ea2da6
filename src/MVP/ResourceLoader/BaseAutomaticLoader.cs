/*
 * Base component that loads one named resource through a subclass's CallLoader and delivers it to
 * a per-call callback and to subscribed events. Load starts a LoadResource coroutine that polls
 * the LoadResponse every 0.1 seconds, copies its state into _loadState and dispatches to
 * ProcessResource or ProcessError. A resource already held is delivered again without reloading. A
 * load in progress, or one that ended in an error, blocks further Load calls until Clear or a
 * ResourceName assignment resets the state to None.
 */
using BridaFen.MVP.ResourceLoader.Messages;
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.MVP.ResourceLoader
{
    public abstract class BaseAutomaticLoader : MonoBehaviour
    {
        [SerializeField]
        protected string _resourceName;
        [SerializeField]
        protected bool _loadOnAwake;
        [SerializeField]
        protected bool _loadOnStart;

        /// <summary>
        /// Cached result; while it is non-null, Load delivers it immediately.
        /// </summary>
        protected UnityEngine.Object _resource;
        /// <summary>
        /// Created in Awake, so the polling delay exists only after Awake has run.
        /// </summary>
        protected WaitForSeconds _waitTime;
        /// <summary>
        /// None means ready to load; any other value makes Load refuse with a warning.
        /// </summary>
        protected LoadState _loadState;
        protected Coroutine _loadRoutine;

        protected event Action<UnityEngine.Object> _onLoad;
        protected event Action<string> _onError;

        protected virtual void Awake()
        {
            _waitTime = new WaitForSeconds(0.1f);
            if (_loadOnAwake)
            {
                Load();
            }
        }

        protected virtual void Start()
        {
            if(_loadOnStart)
            {
                Load();
            }
        }

        void OnDestroy()
        {
            Clear();
        }

        /// <summary>
        /// Stops any running load and resets to an empty state. It also empties _resourceName, so a
        /// bare Clear leaves no name to load; OnDestroy runs it as well.
        /// </summary>
        public virtual void Clear()
        {
            if(_loadRoutine != null)
            {
                StopCoroutine(_loadRoutine);
                _loadRoutine = null;
            }
            if(_resource != null)
            {
                _resource = null;
            }
            _loadState = LoadState.None;
            _resourceName = string.Empty;
        }

        public string ResourceName
        {
            get
            {
                return _resourceName;
            }
            // Clear runs before the assignment, so a new name always starts from state None with
            // no cached resource.
            set
            {
                Clear();
                _resourceName = value;
            }
        }
        public UnityEngine.Object Resource
        {
            get
            {
                return _resource;
            }
        }
        public LoadState State
        {
            get
            {
                return _loadState;
            }
        }
        public bool IsLoaded
        {
            get
            {
                return _loadState == LoadState.Loaded || _loadState == LoadState.AlreadyLoaded;
            }
        }

        /// <summary>
        /// Error handlers receive the message; the delegate type picks which Subscribe overload is
        /// used.
        /// </summary>
        public void Subscribe(Action<string> action)
        {
            _onError += action;
        }

        public void Unsubscribe(Action<string> action)
        {
            _onError -= action;
        }

        public void Subscribe(Action<UnityEngine.Object> action)
        {
            _onLoad += action;
        }

        public void Unsubscribe(Action<UnityEngine.Object> action)
        {
            _onLoad -= action;
        }

        public void Load()
        {
            Load(null, null);
        }

        public void Load(Action<UnityEngine.Object> callback)
        {
            Load(callback, null);
        }

        /// <summary>
        /// Example: after a load ends in Error, the state is Error and the resource is null, so
        /// this call only warns until something resets the state.
        /// </summary>
        public void Load(Action<UnityEngine.Object> callback, Action<string> errorCallback)
        {
            if(_resource != null)
            {
                ProcessResource(callback, _resource);
                return;
            }

            if(_loadState != LoadState.None)
            {
                Debug.LogWarningFormat("Resource is not in an empty state [{0}]", _loadState);
                return;
            }

            _loadRoutine = StartCoroutine(LoadResource(callback, errorCallback));
        }

        /// <summary>
        /// If CallLoader returns AlreadyLoaded, delivery happens synchronously inside
        /// StartCoroutine. Otherwise at least one frame passes first, even for a response that is
        /// already done; a NullRequest response built with its error is done, so after one frame it
        /// goes straight to ProcessError.
        /// </summary>
        protected IEnumerator LoadResource(Action<UnityEngine.Object> callback, Action<string> errorCallback)
        {
            var response = CallLoader();
            _loadState = response.CurrentState;
            if(_loadState == LoadState.AlreadyLoaded)
            {
                ProcessResource(callback, response.Content);
                yield break;
            }

            yield return null;
            while (!response.IsDone)
            {
                _loadState = response.CurrentState;
                yield return _waitTime;
            }

            _loadState = response.CurrentState;
            switch (response.CurrentState)
            {
                case LoadState.NullRequest:
                case LoadState.UnknownResource:
                case LoadState.UnsupportedType:
                case LoadState.Error:
                    ProcessError(errorCallback, response.Error);
                    yield break;
                case LoadState.Loaded:
                case LoadState.AlreadyLoaded:
                    ProcessResource(callback, response.Content);
                    yield break;
                // States that are neither failures nor loaded keep the last copied _loadState and
                // call nothing.
                default:
                    yield break;
            }
        }

        protected abstract LoadResponse CallLoader();

        /// <summary>
        /// The per-call callback runs first, then the event; with neither, the error is only
        /// logged.
        /// </summary>
        protected void ProcessError(Action<string> errorCallback, string error)
        {
            if (errorCallback != null)
            {
                errorCallback.Invoke(error);
                if (_onError != null)
                {
                    _onError.Invoke(error);
                }
            }
            else if (_onError != null)
            {
                _onError.Invoke(error);
            }
            else
            {
                Debug.LogErrorFormat("Error Loading Resource [{0}] - {1}", _resourceName, error);
            }
        }

        /// <summary>
        /// Stores the object before notifying, so handlers can read it through Resource and later
        /// Load calls reuse it. With no callback and no subscribers, it only logs a warning.
        /// </summary>
        protected void ProcessResource(Action<UnityEngine.Object> callback, UnityEngine.Object obj)
        {
            _resource = obj;
            if (callback != null)
            {
                callback.Invoke(_resource);
                if (_onLoad != null)
                {
                    _onLoad.Invoke(_resource);
                }
            }
            else if (_onLoad != null)
            {
                _onLoad.Invoke(_resource);
            }
            else
            {
                Debug.LogWarningFormat("Resource Loaded [{0}] without callback or event", _resourceName);
            }
        }
    }
}
