/*
 * Asks the SceneSystemController singleton to pop the top scene and keeps the returned response
 * while the pop is in flight. Further PopScene calls are ignored until OnResponse sees a final
 * state.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes
{
    public class ScenePopController : MonoBehaviour
    {
        SceneResponseModel _response;

        public void PopScene()
        {
            if (_response != null)
            {
                return;
            }

            _response = SingletonUnit<SceneSystemController>.instance.Pop();
            _response.Subscribe(OnResponse);
        }

        void OnResponse(SceneResponseModel response)
        {
            // Only the listed states clear _response; any other state leaves it set, so later
            // PopScene calls stay blocked until a final state arrives.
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
