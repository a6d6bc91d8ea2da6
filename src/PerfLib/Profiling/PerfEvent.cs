/*
 * Immutable record of one named, categorised occurrence with its timestamp and an optional
 * payload; AnalyticsListener counts these by category and name.
 */
namespace BridaFen.PerfLib.Profiling
{
    public struct PerfEvent
    {
        /// <summary>
        /// Event name
        /// </summary>
        public readonly string name;
        public readonly string category;
        public readonly long timestamp;
        public readonly object payload;

        public PerfEvent( string name, string category, long timestamp, object payload = null )
        {
            this.name = name;
            this.category = category;
            this.timestamp = timestamp;
            this.payload = payload;
        }
    }
}
