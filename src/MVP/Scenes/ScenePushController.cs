/*
 * Pushes a scene through the SceneSystemController singleton. The request comes either from
 * SetRequest(ISceneRequestModel) or is built from the serialized scene name and push type. Only
 * one push is tracked at a time: _response stays set until OnResponse sees an error or a final
 * state.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes
{
    public class ScenePushController : MonoBehaviour
    {
        [SerializeField]
        string _sceneName;
        [SerializeField]
        SceneRequestType _pushType;

        ISceneRequestModel _customRequest;
        SceneResponseModel _response;

        public System.Action OnPrePush;

        public void PushScene()
        {
            // OnPrePush runs before the enabled check, so a handler can disable this component to
            // cancel the push.
            if(OnPrePush != null)
            {
                OnPrePush();
            }

            if(enabled == false)
            {
                return;
            }

            if (_response != null)
            {
                return;
            }
            // A custom request takes priority over _sceneName and _pushType, and stays in effect
            // until SetRequest(ISceneRequestModel) is called with null.
            if (_customRequest != null)
            {
                _response = SingletonUnit<SceneSystemController>.instance.Push(_customRequest);
            }
            else
            {
                switch (_pushType)
                {
                    // A Pop type is not passed on: the request is built with the single-argument
                    // constructor instead, and a warning is logged.
                    case SceneRequestType.Pop:
                        Debug.LogWarning("Overriding Push Type");
                        _response = SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel(_sceneName));
                        break;
                    default:
                        _response = SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel(_sceneName, _pushType));
                        break;
                }
            }

            _response.Subscribe(OnResponse);
        }

        /// <summary>
        /// Changes only the name; the push type and any custom request stay as they were.
        /// </summary>
        public void SetRequest(string sceneName)
        {
            _sceneName = sceneName;
        }

        public void SetRequest(string sceneName, SceneRequestType type)
        {
            SetRequest(sceneName);
            _pushType = type;
        }

        public void SetRequest(ISceneRequestModel request)
        {
            _customRequest = request;
        }


        void OnResponse(SceneResponseModel response)
        {
            switch (response.CurrentState)
            {
                case SceneResponseState.NullRequest:
                case SceneResponseState.UnknownScene:
                case SceneResponseState.Error:
                    Debug.LogErrorFormat("Error Pushing Scene: {0}", response.Error);
                    _response = null;
                    break;
                case SceneResponseState.Ready:
                case SceneResponseState.Unloaded:
                    _response = null;
                    break;
            }
        }
    }
}
