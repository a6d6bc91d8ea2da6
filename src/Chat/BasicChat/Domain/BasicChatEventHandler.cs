/*
 * Routes chat SDK callbacks to every subscribed ChatListComponent. User, broadcast and system
 * messages all go through ShowMessage to each list's MessageArrived. Connection loss and recovery
 * go to ConnectionError and ConnectionErrorRecovery. Connect, channel leave, errors and failed
 * deliveries are only written to the Unity log. Subscribers are delivered to in the order they
 * subscribed. The exception argument of the message callbacks is never checked.
 */
using System.Collections.Generic;
using BridaFen.Chat.Domain;
using SendBird.Model;
using UnityEngine;

namespace BridaFen.Chat.BasicChat.Domain
{
	/// <summary>
	/// Shows every message of the channel, user, broadcast and system alike, on all subscribed
	/// lists. Muted messages and the other SDK events are not shown.
	/// </summary>
	public class BasicChatEventHandler : IChatEventHandler
	{
		/// <summary>
		/// Holds each list at most once, so a list never gets the same message twice.
		/// </summary>
		private readonly List<ChatListComponent> _subscribers = new List<ChatListComponent>();

		public void SubscribeChatMessageListController(ChatListComponent chmlc)
		{
			// Contains uses the list's equality, so subscribing the same list again is ignored
			// rather than added twice.
			if (!_subscribers.Contains(chmlc))
			{
				_subscribers.Add(chmlc);
			}
		}

		public void UnsubscribeChatMessageListController(ChatListComponent chmlc)
		{
			// Removing a list that is not subscribed does nothing.
			_subscribers.Remove(chmlc);
		}

		public int GetSubscribersAmount()
		{
			return _subscribers.Count;
		}

		public void ClearAllContent()
		{
			// A copy is walked, so a list may unsubscribe from inside its callback.
			foreach (var subscriber in _subscribers.ToArray())
			{
				subscriber.ClearContent();
			}
		}

		public void OnInternetConnectionError()
		{
			// Walks a copy for the same reason as ClearAllContent, as the other broadcasts below
			// do too.
			foreach (var subscriber in _subscribers.ToArray())
			{
				subscriber.ConnectionError();
			}
		}

		public void OnInternetConnectionErrorRecovery()
		{
			foreach (var subscriber in _subscribers.ToArray())
			{
				subscriber.ConnectionErrorRecovery();
			}
		}

		private void ShowMessage(MessageModel m)
		{
			foreach (var subscriber in _subscribers.ToArray())
			{
				subscriber.MessageArrived(m);
			}
		}

		public void OnMessageReceived(MessageModel m, System.Exception e)
		{
			// The message goes out as given even when e is set, because e is never checked.
			ShowMessage(m);
		}

		public void OnBroadcastMessageReceived(MessageModel m, System.Exception e)
		{
			ShowMessage(m);
		}

		public void OnSystemMessageReceived(MessageModel m, System.Exception e)
		{
			ShowMessage(m);
		}

		public void OnConnect(Channel c, System.Exception e)
		{
			// A null channel still logs, with an empty URL.
			Debug.Log("Chat connected to " + (c != null ? c.url : string.Empty));
		}

		public void OnChannelLeft(Channel c, System.Exception e)
		{
			Debug.Log("Chat left " + (c != null ? c.url : string.Empty));
		}

		public void OnError(int errorCode, System.Exception e)
		{
			Debug.LogWarning(string.Format("Chat error {0} {1}", errorCode, e));
		}

		public void OnMessageDelivery(string msge, bool sent, string tempId, System.Exception e)
		{
			// Only failures are logged; tempId and e are not used.
			if (!sent)
			{
				Debug.LogWarning("Chat message not sent: " + msge);
			}
		}

		/// <summary>
		/// The remaining callbacks are accepted and dropped, so file, mention, read, typing and
		/// channel updates never reach the lists.
		/// </summary>
		public void OnAllDataReceived(System.Exception e) { }
		public void OnAllMessagingEnded() { }
		public void OnAllMessagingHidden() { }
		public void OnFileReceivedEvent(FileLink fileLink, System.Exception e) { }
		public void OnMentionUpdatedEvent(Mention mention, System.Exception e) { }
		public void OnMessagingChannelUpdatedEvent(MessagingChannel channel, System.Exception e) { }
		public void OnMessagingEndedEvent(MessagingChannel channel, System.Exception e) { }
		public void OnMessagingHiddenEvent(MessagingChannel channel, System.Exception e) { }
		public void OnMessagingStartedEvent(MessagingChannel channel, System.Exception e) { }
		public void OnMessagingUpdatedEvent(MessagingChannel channel, System.Exception e) { }
		public void OnMutedFileReceivedEvent(FileLink fileLink, System.Exception e) { }
		public void OnMutedMessageReceivedEvent(MessageModel m, System.Exception e) { }
		public void OnReadReceivedEvent(ReadStatus status, System.Exception e) { }
		public void OnSystemEventReceived(SystemEvent se, System.Exception e) { }
		public void OnTypeEndReceivedEvent(TypeStatus tst, System.Exception e) { }
		public void OnTypeStartReceivedEvent(TypeStatus tst, System.Exception e) { }
	}
}
