/*
 * Shows a checked chat message model's text in a Text component and clears the text when a model
 * fails its checks.
 */
using BridaFen.Chat.App;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.Presentation
{
    public class ChatMessageMessageView : BaseChatMessageView<Text>
    {
        public ChatMessageMessageView() : base()
        {
        }

        protected override void OnAllChecked(ChatMessageModel model)
        {
            if (string.IsNullOrEmpty(model.Sender))
            {
                _uiComponent.text = "[NO MESSAGE]";
            }
            else
            {
                _uiComponent.text = model.Message;
            }
        }

        protected override void OnModelNotChecked(ChatMessageModel model)
        {
            // Clearing the text stops a previously shown message from staying on screen when a new
            // model is rejected.
            _uiComponent.text = string.Empty;
        }
    }
}
