/*
 * Pointer destinations; UNKNONW is 0, so a default PointerType is UNKNONW.
 */
namespace BridaFen.Robocon.Presentation.GameDriver
{
    public enum PointerType
    {
        UNKNONW,
        SCENE,
        POPUP,
        URL
    }
}
