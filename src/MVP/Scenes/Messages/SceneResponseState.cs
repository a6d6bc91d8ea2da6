namespace BridaFen.MVP.Scenes.Messages
{
    /// <summary>
    /// Progress of a scene request, from Acknowledge to Ready; NullRequest, UnknownScene and Error
    /// end it.
    /// </summary>
    public enum SceneResponseState
    {
        None,
        Acknowledge,
        Loading,
        Loaded,
        Initializing,
        Reloaded,
        Initialized,
        Ready,
        Deinitializing,
        Unloading,
        Unloaded,
        NullRequest,
        UnknownScene,
        Error
    }
}
