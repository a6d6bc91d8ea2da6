/*
 * Sends an input field's text through the chat service singleton, then clears the field for the
 * next message.
 */
using BridaFen.Chat.Domain;
using BridaFen.Common.Singleton;
using UnityEngine;
using UnityEngine.UI;
namespace BridaFen.Chat.App
{
	public class ChatSubmitComponent : MonoBehaviour
	{
		public void SubmitMessage (InputField userMessage)
		{
			ChatServiceProvider.instance.Submit (userMessage.text);
			userMessage.text = string.Empty;
		}
	}
}
