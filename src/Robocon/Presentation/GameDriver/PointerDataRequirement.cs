/*
 * Whether pointer data is needed; None is 0, the default.
 */
namespace BridaFen.Robocon.Presentation.GameDriver
{
    public enum PointerDataRequirement
    {
        None,
        Required,
        Optional
    }
}
