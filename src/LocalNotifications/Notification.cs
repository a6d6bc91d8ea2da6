using System;

namespace BridaFen.LocalNotifications
{
    /// <summary>
    /// One reminder shown by the device at NotificationTime. Config names the screen to open when
    /// the player taps it; Background names the image behind the text.
    /// </summary>
    public class Notification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public DateTime NotificationTime { get; set; }
        public string Config { get; set; }
        public string Background { get; set; }

        public override string ToString()
        {
            return string.Format("[{0}] {1}: {2} ({3})", NotificationTime, Title, Message, Config);
        }
    }
}
