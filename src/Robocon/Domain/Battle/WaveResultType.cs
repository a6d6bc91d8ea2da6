namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// How a wave ended; None while it runs.
    /// </summary>
    public enum WaveResultType
    {
        None,
        Win,
        Loss,
        Timeout,
        Forfeit
    }
}
