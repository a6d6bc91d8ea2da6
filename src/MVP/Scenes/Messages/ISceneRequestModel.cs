/*
 * A scene request: scene name, optional data, request type and an ActionOnCurrentScene value.
 */
namespace BridaFen.MVP.Scenes.Messages
{
    public interface ISceneRequestModel
    {
        string SceneName { get; }
        bool ContainsData { get; }
        object Data { get; }
        SceneRequestType RequestType { get; }
        ActionOnCurrentScene ForCurrentScene { get; }
    }
}
