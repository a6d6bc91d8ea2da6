/*
 * Contract for a chat event sink built on SendBird model types. It keeps ChatListComponent
 * subscribers, can count them and clear all content, and handles internet connection loss and
 * recovery. It also receives one callback per SDK event, and most of those callbacks carry an
 * exception argument alongside their payload.
 */
using SendBird.Model;

namespace BridaFen.Chat.Domain
{
	public interface IChatEventHandler
	{
		/// <summary>
		/// Subscribe and Unsubscribe take the same component type; GetSubscribersAmount returns an
		/// int count.
		/// </summary>
		void SubscribeChatMessageListController(ChatListComponent chmlc);
		void UnsubscribeChatMessageListController(ChatListComponent chmlc);
		int GetSubscribersAmount();
		void ClearAllContent();

		/// <summary>
		/// Connection loss and recovery are parameterless notifications, separate from the SDK
		/// callbacks below.
		/// </summary>
		void OnInternetConnectionError();
		void OnInternetConnectionErrorRecovery();

		void OnAllDataReceived(System.Exception e);// SendBird SDK Events 
		void OnAllMessagingEnded();
		void OnAllMessagingHidden();
		void OnBroadcastMessageReceived(MessageModel m, System.Exception e);
		void OnChannelLeft(Channel c, System.Exception e);
		void OnConnect(Channel c, System.Exception e);
		void OnError(int errorCode, System.Exception e);
		void OnFileReceivedEvent(FileLink fileLink, System.Exception e);
		void OnMentionUpdatedEvent(Mention mention, System.Exception e);
		/// <summary>
		/// Delivery reports the message text, whether it was sent, a temporary id and any
		/// exception.
		/// </summary>
		void OnMessageDelivery(string msge, bool sent, string tempId, System.Exception e);
		void OnMessageReceived(MessageModel m, System.Exception e);
		void OnMessagingChannelUpdatedEvent(MessagingChannel channel, System.Exception e);
		void OnMessagingEndedEvent(MessagingChannel channel, System.Exception e);
		void OnMessagingHiddenEvent(MessagingChannel channel, System.Exception e);
		void OnMessagingStartedEvent(MessagingChannel channel, System.Exception e);
		void OnMessagingUpdatedEvent(MessagingChannel channel, System.Exception e);
		void OnMutedFileReceivedEvent(FileLink fileLink, System.Exception e);
		void OnMutedMessageReceivedEvent(MessageModel m, System.Exception e);
		void OnReadReceivedEvent(ReadStatus status, System.Exception e);
		void OnSystemEventReceived(SystemEvent se, System.Exception e);
		void OnSystemMessageReceived(MessageModel m, System.Exception e);
		void OnTypeEndReceivedEvent(TypeStatus tst, System.Exception e);
		void OnTypeStartReceivedEvent(TypeStatus tst, System.Exception e);
	}
}
