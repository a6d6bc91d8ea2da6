using System.Collections.Generic;
using BridaFen.Common.Singleton;
using SendBird;
using SendBird.Model;
using UnityEngine;

namespace BridaFen.Chat.Domain
{
	public enum ChatServiceProviderStatus
	{
		UNPREPARED,
		PREPARED
	}

	/// <summary>
	/// Connects the chat SDK to the configured channel and routes its events to one event handler,
	/// which keeps the lists on screen. Messages received so far stay in prevMessages for lists
	/// opened later.
	/// </summary>
	public class ChatServiceProvider : Singleton<ChatServiceProvider>
	{
		private IChatEventHandler _eventHandler;

		public List<MessageModel> prevMessages = new List<MessageModel>();

		public ChatServiceProviderStatus CurrentStatus { get; private set; }

		/// <summary>
		/// Uses the settings in ChatConfigurationFile, so the game configures them first.
		/// </summary>
		public void PrepareChat(IChatEventHandler eventHandler)
		{
			_eventHandler = eventHandler;
			IChatConfigurationFile config = Singleton<ChatConfigurationFile>.instance;

			SendBirdSDK.Init(config.AppId);
			SendBirdSDK.Login(config.UserId, config.UserName);
			SendBirdSDK.SetEventHandler(new SendBirdEventHandler
			{
				OnConnect = channel => _eventHandler.OnConnect(channel, null),
				OnError = errorCode => _eventHandler.OnError(errorCode, null),
				OnChannelLeft = channel => _eventHandler.OnChannelLeft(channel, null),
				OnMessageReceived = OnMessageReceived,
				OnMessageDelivery = (message, sent, tempId) => _eventHandler.OnMessageDelivery(message, sent, tempId, null)
			});
			SendBirdSDK.Join(config.DefaultChannelUrl);
			prevMessages = SendBirdSDK.GetMessages(config.DefaultChannelUrl);

			CurrentStatus = ChatServiceProviderStatus.PREPARED;
			SendBirdSDK.Connect();
		}

		private void OnMessageReceived(Message message)
		{
			prevMessages.Add(message);
			_eventHandler.OnMessageReceived(message, null);
		}

		/// <summary>
		/// Empty text is not sent.
		/// </summary>
		public void Submit(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return;
			}
			SendBirdSDK.SendMessage(message);
		}

		public void SubscribeChatMessageListController(ChatListComponent chatListComponent)
		{
			if (_eventHandler == null)
			{
				Debug.LogWarning("Chat is not prepared; the list gets no messages.");
				return;
			}
			_eventHandler.SubscribeChatMessageListController(chatListComponent);
		}

		public void UnsubscribeChatMessageListController(ChatListComponent chatListComponent)
		{
			if (_eventHandler != null)
			{
				_eventHandler.UnsubscribeChatMessageListController(chatListComponent);
			}
		}

		protected override void OnDestroy()
		{
			if (CurrentStatus == ChatServiceProviderStatus.PREPARED)
			{
				SendBirdSDK.Disconnect();
			}
			base.OnDestroy();
		}
	}
}
