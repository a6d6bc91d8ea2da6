namespace BridaFen.MVP.Popups.Messages
{
    /// <summary>
    /// Whether a blocker covers what lies behind the popup.
    /// </summary>
    public enum BlockerType
    {
        None,
        Blocker
    }
}
