namespace BridaFen.MVP.Popups.Messages
{
    /// <summary>
    /// Progress of a popup request, from Acknowledge to Ready; NullRequest, UnknownPopup and Error
    /// end it.
    /// </summary>
    public enum PopupResponseState
    {
        None,
        Acknowledge,
        Loading,
        Loaded,
        Initializing,
        Ready,
        NullRequest,
        UnknownPopup,
        Error
    }
}
