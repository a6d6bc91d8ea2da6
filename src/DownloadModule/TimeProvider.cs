using System;

namespace BridaFen.DownloadModule
{
    /// <summary>
    /// Supplies timestamps in ticks; request timings are differences of these values.
    /// </summary>
    public static class TimeProvider
    {
        public delegate long Delegate();

        static TimeProvider()
        {
            // Using UtcNow instead of Now because it's faster, since it doesn't bother fetching timezone settings
            Default = () => DateTime.UtcNow.Ticks;
        }

        public static readonly Delegate Default;
    }
}
