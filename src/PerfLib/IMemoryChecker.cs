namespace BridaFen.PerfLib
{
    /// <summary>
    /// The latest memory readings: system memory in megabytes, heap size in bytes and the number
    /// of garbage collections so far.
    /// </summary>
    public interface IMemoryChecker
    {
        int SystemMemorySize { get; }
        long HeapSize { get; }
        int GcCount { get; }
    }
}
