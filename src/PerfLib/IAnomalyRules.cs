namespace BridaFen.PerfLib
{
    /// <summary>
    /// A set of control-chart rules checked against a window of samples; the newest sample is
    /// stats.Last.
    /// </summary>
    public interface IAnomalyRules
    {
        bool HasAnomaly( RunningStat stats );
    }
}
