namespace BridaFen.MVP.ResourceLoader.Messages
{
    /// <summary>
    /// Progress of a load: Acknowledge, Loading, then Loaded or AlreadyLoaded; the rest end it with
    /// an error.
    /// </summary>
    public enum LoadState
    {
        None,
        Acknowledge,
        Loading,
        Loaded,
        AlreadyLoaded,
        NullRequest,
        UnknownResource,
        UnsupportedType,
        Error
    }
}
