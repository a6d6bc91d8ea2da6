/*
 * Immutable snapshot of a named, categorised set of labelled numeric values taken at one
 * timestamp.
 */
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.PerfLib.Profiling
{
    public struct PerfCounter
    {
        public readonly string name;
        public readonly KeyValuePair<string, double>[] series;
        public readonly string category;
        public readonly long timestamp;

        public PerfCounter( string name, IEnumerable<KeyValuePair<string, double>> series, string category, long timestamp )
        {
            this.name = name;
            // ToArray copies the sequence, so later changes to the source do not alter the
            // counter; a null series throws.
            this.series = series.ToArray();
            this.category = category;
            this.timestamp = timestamp;
        }
    }
}
