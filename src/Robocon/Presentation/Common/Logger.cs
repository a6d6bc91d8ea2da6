namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The logger of the presentation code; the battle camera files name it (as Logger) but log
    /// through the engine's Debug.
    /// </summary>
    public static class Logger
    {
    }
}
