namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// State of an AI chip's button: ready to use or craft, or being crafted.
    /// </summary>
    public enum AIButtonState
    {
        Enabled,
        Building
    }
}
