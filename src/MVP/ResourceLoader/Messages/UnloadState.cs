namespace BridaFen.MVP.ResourceLoader.Messages
{
    /// <summary>
    /// Progress of an unload: Acknowledge, Unloading, then Unloaded or AlreadyUnloaded; the rest end
    /// it with an error.
    /// </summary>
    public enum UnloadState
    {
        None,
        Acknowledge,
        Unloading,
        Unloaded,
        AlreadyUnloaded,
        NullRequest,
        UnknownResource,
        UnsupportedType,
        Error
    }
}
