using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Chat.Domain
{
	/// <summary>
	/// The chat settings the game configures once it knows the player and the master data. The
	/// user id is made on first use and kept in the player prefs.
	/// </summary>
	public class ChatConfigurationFile : Singleton<ChatConfigurationFile>, IChatConfigurationFile
	{
		private const string UserIdKey = "CHAT_USER_ID";

		public bool DEBUG
		{
			get { return Debug.isDebugBuild; }
		}

		public string AppId { get; private set; }

		public string UserId
		{
			get
			{
				if (!PlayerPrefs.HasKey(UserIdKey))
				{
					PlayerPrefs.SetString(UserIdKey, System.Guid.NewGuid().ToString("N"));
					PlayerPrefs.Save();
				}
				return PlayerPrefs.GetString(UserIdKey);
			}
		}

		public string DefaultChannelUrl { get; set; }

		public string UserName { get; set; }

		public string ChatPopupName { get; private set; }

		public void Configure(string appId, string userName, string defaultChannel, string chatPopupSceneName = null)
		{
			AppId = appId;
			UserName = userName;
			DefaultChannelUrl = defaultChannel;
			ChatPopupName = chatPopupSceneName;
		}
	}
}
