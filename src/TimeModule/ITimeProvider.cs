namespace BridaFen.TimeModule
{
    /// <summary>
    /// A clock, in seconds.
    /// </summary>
    public interface ITimeProvider
    {
        float Time { get; }
    }
}
