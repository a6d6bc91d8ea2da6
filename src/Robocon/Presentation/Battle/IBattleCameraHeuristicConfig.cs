/*
 * Configuration exposing one float Weight for a camera heuristic.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    public interface IBattleCameraHeuristicConfig
    {
        float Weight { get; }
    }
}
