namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// One named span of the recording, such as a scene, with its instance id and payload. Times
    /// are in ticks; Close ends it.
    /// </summary>
    public interface IPerfContext
    {
        string Id { get; }
        string Name { get; }
        object Payload { get; }

        long StartTime { get; }
        long ElapsedMilli { get; }
        long PauseTimeMilli { get; }

        void Pause();
        void UnPause();
        void Close();
    }
}
