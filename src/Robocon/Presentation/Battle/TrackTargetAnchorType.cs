/*
 * Anchor choices for tracking a target; CenterOfMass is 0 and the default.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    public enum TrackTargetAnchorType
    {
        CenterOfMass,
        Origin
    }
}
