/*
 * Popup message levels; None is 0 and the default, followed by Information, Warning and Error.
 */
namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public enum MessageType
    {
        None,
        Information,
        Warning,
        Error
    }
}
