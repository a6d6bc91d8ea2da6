/*
 * Pops scenes through the SceneSystemController singleton until it reaches the named scene, taken
 * either from the serialized _popUntilScene or from the argument. Only one request is in flight at
 * a time.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes
{
    public class ScenePopUntilController : MonoBehaviour
    {
        [SerializeField]
        string _popUntilScene;

        SceneResponseModel _response;

        public void PopUntilScene()
        {
            PopUntilScene(_popUntilScene);
        }

        public void PopUntilScene(string name)
        {
            if (_response != null)
            {
                return;
            }

            _response = SingletonUnit<SceneSystemController>.instance.PopUntil(new SceneRequestModel(name, SceneRequestType.PopUntil));
            // Checks the response at once, so a request that has already ended, such as one in the
            // UnknownScene state, clears _response here and the early return below skips
            // subscribing.
            OnResponse(_response);
            if (_response == null)
            {
                return;
            }
            _response.Subscribe(OnResponse);
        }

        void OnResponse(SceneResponseModel response)
        {
            // Error states are logged, and both error and success states reset _response so the
            // next PopUntilScene call can proceed.
            switch (response.CurrentState)
            {
                case SceneResponseState.NullRequest:
                case SceneResponseState.UnknownScene:
                case SceneResponseState.Error:
                    Debug.LogErrorFormat("Error Unloading Scene: {0}", response.Error);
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
