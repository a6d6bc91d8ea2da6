namespace BridaFen.PerfLib.Profiling
{
    /// <summary>
    /// Recording levels passed to Recorder: a call is recorded only when its level is at or below
    /// Recorder.level (1 by default, so only Mandatory is recorded).
    /// </summary>
    public static class PerfLevel
    {
        public const int Mandatory = 1;
        public const int Necessary = 2;
        public const int Important = 3;
    }

    /// <summary>
    /// Levels of the optional log streams, recorded only when Recorder.level is raised to them.
    /// </summary>
    public static class LogStream
    {
        public const int Scenes = 4;
    }
}
