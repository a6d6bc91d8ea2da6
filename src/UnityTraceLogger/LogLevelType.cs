namespace BridaFen.UnityTraceLogger
{
    /// <summary>
    /// How much the trace logger writes: errors only, or everything.
    /// </summary>
    public enum LogLevelType
    {
        Error,
        All
    }
}
