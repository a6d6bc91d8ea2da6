namespace BridaFen.MVP.Popups.Lock
{
    /// <summary>
    /// Attached to the popup system; while it is locked no popup can be pushed.
    /// </summary>
    public interface IPopupSystemLocker
    {
        bool IsLocked { get; }
    }
}
