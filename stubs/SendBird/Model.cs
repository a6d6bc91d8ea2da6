// Stand-in for the SendBird chat SDK: the message and event types it hands to the app.
namespace SendBird.Model
{
    /// <summary>
    /// Any message of a channel. The timestamp is in milliseconds since 1970-01-01 UTC.
    /// </summary>
    public class MessageModel
    {
        public long messageId { get; set; }
        public long messageTimestamp { get; set; }
    }

    public class Sender
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// A message a user sent.
    /// </summary>
    public class Message : MessageModel
    {
        public Sender sender { get; set; }
        public string message { get; set; }
    }

    public class BroadcastMessage : MessageModel
    {
        public string message { get; set; }
    }

    public class SystemMessage : MessageModel
    {
        public string message { get; set; }

        public void SetMessage(string message)
        {
            this.message = message;
        }
    }

    public class Channel
    {
        public string url { get; set; }
        public string name { get; set; }
    }

    // The types below come with events that this stand-in never raises.
    public class FileLink { }

    public class Mention { }

    public class MessagingChannel { }

    public class ReadStatus { }

    public class SystemEvent { }

    public class TypeStatus { }
}
