using System;
using SendBird.Model;

namespace BridaFen.Chat.Domain
{
	/// <summary>
	/// A subscriber of the chat: one list on screen. The event handler calls these delegates; the
	/// list sets them.
	/// </summary>
	public class ChatListComponent
	{
		public Action<MessageModel> MessageArrivedDelegate;
		public Action ClearContentDelegate;
		public Action ConnectionErrorDelegate;
		public Action ConnectionErrorRecoveryDelegate;

		public void MessageArrived(MessageModel message)
		{
			if (MessageArrivedDelegate != null)
			{
				MessageArrivedDelegate(message);
			}
		}

		public void ClearContent()
		{
			if (ClearContentDelegate != null)
			{
				ClearContentDelegate();
			}
		}

		public void ConnectionError()
		{
			if (ConnectionErrorDelegate != null)
			{
				ConnectionErrorDelegate();
			}
		}

		public void ConnectionErrorRecovery()
		{
			if (ConnectionErrorRecoveryDelegate != null)
			{
				ConnectionErrorRecoveryDelegate();
			}
		}
	}
}
