/*
 * Runs a singleton popup system. On Awake it loads a container scene, parents it under this object
 * and gives one new PopupSystemModel to every BasePopupSystemView found in it. Push validates a
 * request and queues it with a response the caller can watch. Update then dequeues one request per
 * frame into a ProcessRequest coroutine. That coroutine takes the popup prefab from the
 * ResourceLoaderController cache or loads it, instantiates it, initializes its IPopupController
 * and pushes the pair onto the model once the model exists. An optional IPopupSystemLocker blocks
 * Push and the Model getter while it is locked.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Lock;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.ResourceLoader.Messages;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.MVP.Popups
{
    public class PopupSystemController : SingletonUnit<PopupSystemController>
    {
        /// <summary>
        /// Scene resource fetched by the automatic loader in Awake; the BasePopupSystemView
        /// components are searched for inside it.
        /// </summary>
        const string SCENE_NAME = "MVP_PopupContainerScene";

        /// <summary>
        /// Acknowledged requests waiting to start; Push fills it and Update drains one per frame.
        /// </summary>
        Queue<RequestPair> _requestQueue;
        SceneAutomaticLoader _loader;
        /// <summary>
        /// Null until the container scene loads. ProcessRequest waits for it, but PopupCount, Pop,
        /// Peek and Clear use it directly, so they need the scene loaded first.
        /// </summary>
        PopupSystemModel _model;
        /// <summary>
        /// Null means unlocked; it changes only through AttachLock and RemoveLock, which both
        /// refuse while the current lock is locked.
        /// </summary>
        IPopupSystemLocker _locker;
        PopupEventController _events;

        public PopupSystemController()
        {
        }

        protected void Awake()
        {
            _loader = gameObject.AddComponent<SceneAutomaticLoader>();
            _events = gameObject.AddComponent<PopupEventController>();
            // Assigning ResourceName first runs the loader's Clear, which stops any running load,
            // so it must come before Load; the scene then arrives through the subscribed event
            // because Load gets no callback.
            _loader.ResourceName = SCENE_NAME;
            _loader.Subscribe(OnSceneLoaded);
            // If the scene resource is already loaded, OnSceneLoaded runs inside this call, before
            // the queue below is created.
            _loader.Load();
            _requestQueue = new Queue<RequestPair>();
        }

        /// <summary>
        /// Parents the loaded scene under this controller, creates the model and shares that single
        /// model with every view found. The loader is unsubscribed and destroyed only when views
        /// were found; if FindComponentsBottom returns null, the loader stays attached and
        /// subscribed.
        /// </summary>
        protected void OnSceneLoaded(UnityEngine.Object scene)
        {
            var sceneGameObject = scene as GameObject;
            sceneGameObject.transform.SetParent(gameObject.transform);
            sceneGameObject.transform.SetZero();
            // The model is created before the view search, so ProcessRequest can push popups even
            // when no views exist.
            _model = gameObject.AddComponent<PopupSystemModel>();
            var views = sceneGameObject.FindComponentsBottom<BasePopupSystemView>();
            if (views == null)
            {
                return;
            }
            for (int index = 0; index < views.Count; index++)
            {
                views[index].SetModel(_model);
            }

            _loader.Unsubscribe(OnSceneLoaded);
            GameObject.Destroy(_loader);
        }

        /// <summary>
        /// Only one request starts per frame, so three Push calls in one frame start over the next
        /// three frames. The coroutines then run side by side, so a cached popup requested later
        /// can be pushed before an earlier one that is still loading.
        /// </summary>
        void Update()
        {
            if (_requestQueue.Count > 0)
            {
                var pair = _requestQueue.Dequeue();
                StartCoroutine(ProcessRequest(pair));
            }
        }

        public int PopupCount
        {
            get
            {
                return _model.Count;
            }
        }

        public IPopupEventController Events
        {
            get
            {
                return _events;
            }
        }

        /// <summary>
        /// Returns null while locked, with the warning logged by CanProcess.
        /// </summary>
        public PopupSystemModel Model
        {
            get
            {
                if (!CanProcess())
                {
                    return null;
                }
                return _model;
            }
        }

        /// <summary>
        /// Empty string before the scene loads; after that, the model returns null for an empty
        /// stack.
        /// </summary>
        public string CurrentPopup
        {
            get
            {
                if (_model == null)
                {
                    return string.Empty;
                }
                return _model.CurrentPopup;
            }
        }

        public int RequestCount
        {
            get
            {
                return _requestQueue.Count;
            }
        }

        /// <summary>
        /// Follows model, top pair and its response, and returns null at the first missing link;
        /// unlike Peek, it reads the controller stored on the response.
        /// </summary>
        public IPopupController CurrentController
        {
            get
            {
                if (_model == null)
                {
                    return null;
                }
                var request = _model.Peek();
                if (request == null)
                {
                    return null;
                }
                if (request.Response == null)
                {
                    return null;
                }
                return request.Response.Controller;
            }
        }

        public IPopupSystemLocker Lock
        {
            get
            {
                return _locker;
            }
        }

        /// <summary>
        /// Refuses with a warning while the attached lock is locked; an unlocked or absent lock is
        /// simply dropped.
        /// </summary>
        public bool RemoveLock()
        {
            if (_locker != null && _locker.IsLocked)
            {
                Debug.LogWarning("There is a Lock already locking the system. Please unlock and then remove it.");
                return false;
            }
            _locker = null;
            return true;
        }

        /// <summary>
        /// Uses the same guard as RemoveLock; passing null while unlocked detaches the lock.
        /// </summary>
        public bool AttachLock(IPopupSystemLocker locker)
        {
            if (_locker != null && _locker.IsLocked)
            {
                Debug.LogWarning("There is a Lock already locking the system. Please unlock and replace the lock.");
                return false;
            }
            _locker = locker;
            return true;
        }

        /// <summary>
        /// True with no lock or an unlocked one; logs a warning and returns false when locked.
        /// </summary>
        bool CanProcess()
        {
            if (_locker == null)
            {
                return true;
            }
            if (_locker.IsLocked)
            {
                Debug.LogWarning("Action cannot be completed because the system is locked");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pop, Peek and Clear do not consult the lock and call the model directly.
        /// </summary>
        public void Pop(IPopupController controller)
        {
            _model.Pop(controller);
        }

        public void Pop()
        {
            _model.Pop();
        }

        public IPopupController Peek()
        {
            var request = _model.Peek();
            if (request == null)
            {
                return null;
            }
            return request.Controller;
        }

        public void Clear()
        {
            _model.Clear();
        }

        /// <summary>
        /// Returns null while locked, or an error response for a bad request. Otherwise it returns
        /// an Acknowledge response that ProcessRequest later moves through Loading, Loaded,
        /// Initializing and then Ready or Error. OnRequestStart fires only for queued requests.
        /// </summary>
        public PopupResponseModel Push(IPopupRequestModel model)
        {
            if (!CanProcess())
            {
                return null;
            }

            var response = CheckRequest(model);
            if (response.CurrentState != PopupResponseState.Acknowledge)
            {
                return response;
            }
            var pair = new RequestPair();
            pair.Request = model;
            pair.Response = response;
            _requestQueue.Enqueue(pair);
            _events.RaiseOnRequestStart(model);
            return pair.Response;
        }

        /// <summary>
        /// Checks in order: a null request gives NullRequest, a null or empty PopupName gives
        /// UnknownPopup, and anything else gives Acknowledge. A name that matches no resource
        /// passes here and fails later, during loading.
        /// </summary>
        PopupResponseModel CheckRequest(IPopupRequestModel model)
        {
            if (model == null)
            {
                return new PopupResponseModel(PopupResponseState.NullRequest, "Null Request");
            }
            if (string.IsNullOrEmpty(model.PopupName))
            {
                return new PopupResponseModel(PopupResponseState.UnknownPopup, "Unknown Popup Name [null]");
            }
            return new PopupResponseModel(PopupResponseState.Acknowledge);
        }

        /// <summary>
        /// Drives one request to completion and updates its response at each stage so callers can
        /// poll it. A cached prefab is used directly; otherwise the coroutine waits a frame, asks
        /// the resource loader and polls each frame until the load is done. Any failure ends it in
        /// the Error state with nothing pushed.
        /// </summary>
        IEnumerator ProcessRequest(RequestPair pair)
        {
            var request = pair.Request;
            var response = pair.Response;

            response.Update(PopupResponseState.Loading);
            UnityEngine.Object resource = null;
            if (Singleton<ResourceLoaderController>.instance.IsResourceLoaded(request.PopupName, ResourceType.Prefab))
            {
                resource = Singleton<ResourceLoaderController>.instance.GetResource(request.PopupName, ResourceType.Prefab);
            }
            else
            {
                yield return null;
                var loadResponse = Singleton<ResourceLoaderController>.instance.LoadPrefab(request.PopupName);
                while (!loadResponse.IsDone)
                {
                    yield return null;
                }

                // Failure states end in Error with the loader's message, and Loaded or
                // AlreadyLoaded take the content. Any other state leaves resource null and falls
                // through to the null check below.
                switch (loadResponse.CurrentState)
                {
                    case LoadState.NullRequest:
                    case LoadState.UnknownResource:
                    case LoadState.UnsupportedType:
                    case LoadState.Error:
                        Debug.LogErrorFormat("An Error Ocurred [{0}]-[{1}]", loadResponse.CurrentState, loadResponse.Error);
                        response.Update(PopupResponseState.Error, loadResponse.Error);
                        yield break;
                    case LoadState.Loaded:
                    case LoadState.AlreadyLoaded:
                        resource = loadResponse.Content;
                        break;
                }
                if (resource == null)
                {
                    response.Update(PopupResponseState.Error, "Null resource loaded");
                    yield break;
                }
            }

            response.Update(PopupResponseState.Loaded);
            yield return null;
            // The cast gives null for a resource that is not a GameObject, and the next check
            // reports that case.
            var clone = Instantiate(resource) as GameObject;
            if (clone == null)
            {
                response.Update(PopupResponseState.Error, "Null instance");
                yield break;
            }
            var controller = clone.GetComponent<IPopupController>();
            if (controller == null)
            {
                // The instance is destroyed so that a prefab without IPopupController leaves
                // nothing behind in the scene.
                Destroy(clone);
                response.Update(PopupResponseState.Error, "Could not find Controller interface");
                yield break;
            }
            // The controller is attached to the response here, so callers watching the response
            // can reach it before the popup is Ready.
            response.Update(PopupResponseState.Initializing, controller);
            AddDataToController(controller, request);
            controller.Initialize();
            // A request can finish loading before the container scene does, so the coroutine waits
            // for the model before pushing.
            while (_model == null)
            {
                yield return null;
            }
            // Model listeners are notified by this push before OnPushed fires and before the
            // response becomes Ready.
            _model.Push(pair);
            _events.RaiseOnPushed(controller);
            response.Update(PopupResponseState.Ready);
            _events.RaiseOnRequestFinish(pair.Request);
        }

        /// <summary>
        /// Always hands the request to the controller. A mismatch between ExpectData and
        /// ContainsData only logs a warning and does not stop the popup.
        /// </summary>
        void AddDataToController(IPopupController controller, IPopupRequestModel request)
        {
            controller.SetRequestModel(request);
            if (controller.ExpectData && !request.ContainsData)
            {
                Debug.LogWarningFormat("The Popup expect data but nothing was given");
                return;
            }
            if (!controller.ExpectData && request.ContainsData)
            {
                Debug.LogWarningFormat("The Popup does not expect data but the request contains data");
                return;
            }
        }
    }
}
