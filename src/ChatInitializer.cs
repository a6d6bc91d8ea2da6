/*
 * When enabled, prepares chat with a new BasicChatEventHandler, but only while the provider still
 * reports UNPREPARED.
 */
using BridaFen.Chat.Domain;
using BridaFen.Chat.BasicChat.Domain;
using BridaFen.Common.Singleton;

public class ChatInitializer : UnityEngine.MonoBehaviour{
    private void OnEnable()
    {
        if(Singleton<ChatServiceProvider>.instance.CurrentStatus == ChatServiceProviderStatus.UNPREPARED)
        {
            Singleton<ChatServiceProvider>.instance.PrepareChat(new BasicChatEventHandler());
        }
    }
}
