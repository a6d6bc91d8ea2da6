/*
 * Base Unity component for chat message lists. Awake makes sure the ChatServiceProvider singleton
 * exists. Start subscribes this list's ChatListComponent and can replay earlier messages, and
 * OnDestroy unsubscribes. The component's delegates route arriving messages and clear requests to
 * subclass methods, and connection loss or recovery shows up as a system message in the list.
 */
using BridaFen.Chat.Domain;

using BridaFen.Common.Singleton;

using System.Collections;
using System.Collections.Generic;

using SendBird.Model;

using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.App
{
	public abstract class ChatMessageListController : MonoBehaviour
	{
		protected ChatListComponent chatComponent
		{
			// Built on first access and wired to the handlers once, so subscribing and
			// unsubscribing both pass the same instance.
			get
			{
				if (_chatComponent == null)
				{
					_chatComponent = new ChatListComponent();
					
					_chatComponent.MessageArrivedDelegate += AddNewMsge;
					_chatComponent.ClearContentDelegate += ClearContent;
					_chatComponent.ConnectionErrorDelegate += OnInternetConnectionError;
					_chatComponent.ConnectionErrorRecoveryDelegate += OnInternetConnectionErrorRecovery;
				}
				
				return _chatComponent;
			}
		}
		
		protected virtual void OnInternetConnectionError()
		{
			var systemMessage = new SystemMessage();
			systemMessage.SetMessage("Check your internet connection.");
			InstantiateChatMessage(systemMessage);
		}
		protected virtual void OnInternetConnectionErrorRecovery()
		{
			var systemMessage = new SystemMessage();
			systemMessage.SetMessage("Chat connection restablished.");
			InstantiateChatMessage(systemMessage);
		}
		
		protected virtual bool RetrieveMessages
		{
			get { return false; }
		}
		
		protected virtual int RetrieveMessagesLimit
		{
			get { return 0; }
		}
		
		protected abstract void ClearContent();
		protected abstract void InstantiateChatMessage(MessageModel chatMessage);
		
		protected virtual IEnumerator SubscribeToChatService()
		{
			ChatServiceProvider.instance.SubscribeChatMessageListController(chatComponent);
			yield return 0;
		}
		
		protected virtual void UnsubscribeToChatService()
		{
			ChatServiceProvider.instance.UnsubscribeChatMessageListController(chatComponent);
		}

		void Start()
		{
			// StartCoroutine runs the coroutine up to its first yield immediately, so subscription
			// happens before old messages are replayed.
			StartCoroutine(SubscribeToChatService());
			
			if (RetrieveMessages)
			{
				Debug.LogWarning("Retrieving");
				ProcessOldMessages(ChatServiceProvider.instance.prevMessages);
			}
		}

		void ProcessOldMessages(List<MessageModel> oldMsges)
		{
			// Keeps only the first messages up to the limit; with the default limit of 0, nothing
			// is shown. Example: with 30 stored and a limit of 20, the first 20 are shown.
			if (oldMsges.Count > RetrieveMessagesLimit)
			{
				oldMsges = oldMsges.GetRange(0, RetrieveMessagesLimit);
			}
			
			foreach (MessageModel oldMsg in oldMsges)
			{
				AddNewMsge(oldMsg);
			}
		}

		void AddNewMsge(MessageModel chatMessage)
		{
			InstantiateChatMessage(chatMessage);
		}

		public void Awake()
		{
			if (!Singleton<ChatServiceProvider>.IsInstantiated())
			{
				Singleton<ChatServiceProvider>.Instantiate();
			}
		}

		public void OnDestroy()
		{
			UnsubscribeToChatService();
		}

		ChatListComponent _chatComponent;
	}
}
