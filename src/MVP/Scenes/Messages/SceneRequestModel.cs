/*
 * Describes a request to open a scene: its name, request type, what to do with the current scene,
 * and an optional typed payload. The generic subclass stores the payload and exposes it through
 * Data, which is what ContainsData checks. The non-generic form returns null from Data, so it
 * reports no data.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes.Base;

namespace BridaFen.MVP.Scenes.Messages
{
    public class SceneRequestModel<T> : SceneRequestModel
    {
        public SceneRequestModel(string name, T content) : base(name)
        {
            _requestContent = content;
        }
        public SceneRequestModel(string name, SceneRequestType requestType, T content) : base(name, requestType)
        {
            _requestContent = content;
        }
        public SceneRequestModel(string name, SceneRequestType requestType, ActionOnCurrentScene action, T content) : base(name, requestType, action)
        {
            _requestContent = content;
        }

        private T _requestContent;

        public T RequestContent { get { return _requestContent; } }
        public override object Data
        {
            get
            {
                return _requestContent;
            }
        }
    }

    public class SceneRequestModel : ISceneRequestModel
    {
        public SceneRequestModel(string name)
        {
            _sceneName = name;
        }
        /// <summary>
        /// This constructor leaves the scene name null.
        /// </summary>
        public SceneRequestModel(SceneRequestType requestType)
        {
            _requestType = requestType;
        }
        public SceneRequestModel(string name, SceneRequestType requestType)
        {
            _sceneName = name;
            _requestType = requestType;
        }
        public SceneRequestModel(string name, SceneRequestType requestType, ActionOnCurrentScene action)
        {
            _sceneName = name;
            _requestType = requestType;
            _actionOnCurrent = action;
        }

        protected string _sceneName;

        protected SceneRequestType _requestType;
        /// <summary>
        /// Destroy is the default kept by every constructor that takes no action argument; the
        /// request type defaults to the enum's zero value.
        /// </summary>
        protected ActionOnCurrentScene _actionOnCurrent = ActionOnCurrentScene.Destroy;

        public string SceneName { get { return _sceneName; } }

        /// <summary>
        /// For example, SceneRequestModel&lt;int&gt;("Shop", 0) boxes 0 into a non-null object and
        /// reports true, while a string payload of null reports false.
        /// </summary>
        public bool ContainsData { get { return Data != null; } }

        public virtual object Data
        {
            get
            {
                return null;
            }
        }

        public ActionOnCurrentScene ForCurrentScene { get { return _actionOnCurrent; } }
        public SceneRequestType RequestType { get { return _requestType; } }
    }
}
