namespace BridaFen.MVP.Common
{
    /// <summary>
    /// The Unity message at which a controller or view searches for its model.
    /// </summary>
    public enum AutoSearchOnEvent
    {
        OnAwake,
        OnStart,
        OnEnable
    }
}
