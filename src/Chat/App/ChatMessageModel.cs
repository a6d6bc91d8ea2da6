/*
 * Wraps one SendBird message for the view layer and raises the model's event each time a message
 * is set. Sender and Message read fields according to the message's concrete type. Broadcast and
 * system senders get fixed tags, and other types or no message give empty strings.
 */
using SendBird.Model;

using BridaFen.Chat.Infrastructure;

using BridaFen.MVP.Common;

using System;

namespace BridaFen.Chat.App
{
	public class ChatMessageModel : MonoEventModel<ChatMessageModel>
	{
		public override bool IsEmpty
		{
			get { return _model == null; }
		}
		
		public void SetModel(MessageModel wMessageModel)
		{
			_model = wMessageModel;
			RaiseEvent(this);
		}
		
		public MessageModel ChatMessage
		{
			get { return _model; }
		}
		
		public string Sender
		{
			get
			{
				if (_model is Message)
				{
					var userMsge = _model as Message;
					return userMsge.sender.name;
				}
				if (_model is BroadcastMessage)
				{
					return "[BroadCast]";
				}
				if (_model is SystemMessage)
				{
					return "[System]";
				}
				return string.Empty;
			}
		}
		
		public string Message
		{
			get
			{
				if (_model is Message)
				{
					var userMsge = _model as Message;
					
					return userMsge.message;
				}
				if (_model is BroadcastMessage)
				{
					var broadCastMsge = _model as BroadcastMessage;
					
					return broadCastMsge.message;
				}
				if (_model is SystemMessage)
				{
					var systemMsge = _model as SystemMessage;
					
					return systemMsge.message;
				}
				return string.Empty;
			}
		}

		public bool isRegularMessage()
		{
			return false;
		}
		
		public long Id
		{
			// Needs a model to be set; check IsEmpty first.
			get { return _model.messageId; }
		}
		
		public long TimeStamp
		{
			get
			{
				// System message does not have any timestamp in server. Compute timestamp from client.
				if ((_model is SystemMessage))
				{
					// Milliseconds between the current UTC time and DateTimeUtil.epochTime, so the
					// value changes on every read.
					return (long)((DateTime.Now.ToUniversalTime() - DateTimeUtil.epochTime).TotalMilliseconds);
				}
				
				return _model.messageTimestamp;
			}
		}

		MessageModel _model;
	}
}
