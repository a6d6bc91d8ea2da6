/*
 * Declares five asset bundle priority levels, numbered 0 for Background up to 4 for Foreground.
 */
namespace BridaFen.ABLib
{
    public enum AssetBundlePriorityType
    {
        Background,
        Low,
        Medium,
        High,
        Foreground
    }
}
