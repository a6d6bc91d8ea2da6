using UnityEngine;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes.Base
{
    /// <summary>
    /// The controller on a scene's root, driven by SceneSystemController through the scene's life.
    /// </summary>
    public interface ISceneController
    {
        void Initialize();
        void Deinitialize();
        void Reload();
        void Close();
        void HandleBackButton(out bool handled);
        void SetRequestModel(ISceneRequestModel model);

        bool Persistent { get; }
        bool IsReady { get; }
        DataExpectations ExpectData { get; }
        GameObject Root { get; }
        string SceneName { get; }
    }
}
