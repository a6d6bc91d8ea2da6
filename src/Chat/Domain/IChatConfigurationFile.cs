/*
 * Contract for chat settings: debug flag, app and user ids, settable default channel and user
 * name, and a popup name.
 */
namespace BridaFen.Chat.Domain
{
	public interface IChatConfigurationFile
	{
		bool DEBUG { get; }
		string AppId { get; }
		string UserId { get; }
		string DefaultChannelUrl { get; set; }
		string UserName { get; set; }
		string ChatPopupName{ get; }

		void Configure(string appId, string userName, string defaultChannel, string chatPopupSceneName = null);
	}
}
