// Stand-in for the SendBird chat SDK: there is no chat server, so each channel keeps its messages in
// memory and a message sent is delivered back to the sender at once.
using System;
using System.Collections.Generic;
using SendBird.Model;

namespace SendBird
{
    /// <summary>
    /// The callbacks the SDK raises. Unset ones are skipped.
    /// </summary>
    public class SendBirdEventHandler
    {
        public Action<Channel> OnConnect;
        public Action<int> OnError;
        public Action<Channel> OnChannelLeft;
        public Action<Message> OnMessageReceived;
        /// <summary>
        /// The message text, whether it was sent, and the temporary id it was sent under.
        /// </summary>
        public Action<string, bool, string> OnMessageDelivery;
    }

    public static class SendBirdSDK
    {
        /// <summary>
        /// Sending before Connect fails with this code.
        /// </summary>
        public const int ERROR_NOT_CONNECTED = 800101;

        static readonly Dictionary<string, List<MessageModel>> _channels = new Dictionary<string, List<MessageModel>>();
        static SendBirdEventHandler _handler = new SendBirdEventHandler();
        static Sender _user;
        static string _channelUrl;
        static bool _connected;
        static long _lastMessageId;

        public static string AppId { get; private set; }

        public static void Init(string appId)
        {
            AppId = appId;
        }

        public static void Login(string userId, string userName)
        {
            _user = new Sender { id = userId, name = userName };
        }

        public static void SetEventHandler(SendBirdEventHandler handler)
        {
            _handler = handler ?? new SendBirdEventHandler();
        }

        /// <summary>
        /// Picks the channel that Connect enters. A channel is made on first use.
        /// </summary>
        public static void Join(string channelUrl)
        {
            _channelUrl = channelUrl ?? string.Empty;
            if (!_channels.ContainsKey(_channelUrl))
            {
                _channels.Add(_channelUrl, new List<MessageModel>());
            }
        }

        public static void Connect()
        {
            if (_channelUrl == null || _user == null)
            {
                Raise(_handler.OnError, ERROR_NOT_CONNECTED);
                return;
            }
            _connected = true;
            Raise(_handler.OnConnect, new Channel { url = _channelUrl, name = _channelUrl });
        }

        public static void Disconnect()
        {
            if (!_connected)
            {
                return;
            }
            _connected = false;
            Raise(_handler.OnChannelLeft, new Channel { url = _channelUrl, name = _channelUrl });
        }

        public static bool IsConnected { get { return _connected; } }

        /// <summary>
        /// Stores the message in the channel and delivers it to this user.
        /// </summary>
        public static void SendMessage(string message)
        {
            string tempId = Guid.NewGuid().ToString();
            if (!_connected)
            {
                if (_handler.OnMessageDelivery != null)
                {
                    _handler.OnMessageDelivery(message, false, tempId);
                }
                Raise(_handler.OnError, ERROR_NOT_CONNECTED);
                return;
            }
            var sent = new Message
            {
                messageId = ++_lastMessageId,
                messageTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                sender = _user,
                message = message
            };
            _channels[_channelUrl].Add(sent);
            if (_handler.OnMessageDelivery != null)
            {
                _handler.OnMessageDelivery(message, true, tempId);
            }
            Raise(_handler.OnMessageReceived, sent);
        }

        /// <summary>
        /// The messages of a channel, oldest first; an unknown channel has none.
        /// </summary>
        public static List<MessageModel> GetMessages(string channelUrl)
        {
            List<MessageModel> messages;
            return _channels.TryGetValue(channelUrl ?? string.Empty, out messages) ? new List<MessageModel>(messages) : new List<MessageModel>();
        }

        static void Raise<T>(Action<T> callback, T value)
        {
            if (callback != null)
            {
                callback(value);
            }
        }
    }
}
