/*
 * Button states for a robot; Normal is 0, the default.
 */
namespace BridaFen.Robocon.Presentation.Scripts.CollectionScene
{
    public enum RobotButtonState
    {
        Normal,
        Selected
    }
}
