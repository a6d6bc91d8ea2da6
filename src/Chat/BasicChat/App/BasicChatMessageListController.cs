using BridaFen.Chat.App;
using BridaFen.MVP.ResourceLoader;
using SendBird.Model;
using UnityEngine;

namespace BridaFen.Chat.BasicChat.App
{
	/// <summary>
	/// The chat list on screen: a row of the loaded message prefab for each message that arrives.
	/// </summary>
	public class BasicChatMessageListController : ChatMessageListController
	{
		[SerializeField]
		private PrefabAutomaticInstantiator _loader;

		protected override void ClearContent()
		{
			_loader.ClearContent();
		}

		protected override void InstantiateChatMessage(MessageModel chatMessage)
		{
			var row = _loader.InstantiateResource<ChatMessageModel>(true);
			if (row != null)
			{
				row.SetModel(chatMessage);
			}
		}
	}
}
