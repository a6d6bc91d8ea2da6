/*
 * Shows a message's sender in upper case followed by a colon. Long names are shortened with an
 * ellipsis, and a placeholder is shown when there is no sender.
 */
using BridaFen.Chat.App;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.Presentation
{
    public class ChatMessageSenderView : BaseChatMessageView<Text>
    {
        private const int SENDER_LENGTH_LIMIT = 16;
        private const string ELLIPSIS = "...";
        private const string COLON = ":";

        public ChatMessageSenderView() : base()
        {
        }

        protected override void OnAllChecked(ChatMessageModel model)
        {
            if (string.IsNullOrEmpty(model.Sender))
            {
                _uiComponent.text = "[NO SENDER]";
            }
            else
            {
                string sender = model.Sender;
                // A name is cut only when cutting saves more than the ellipsis adds. With a limit
                // of 16, a 20-character name becomes its first 16 characters plus "...", while a
                // 19-character name is kept whole.
                if (ELLIPSIS.Length < sender.Length - SENDER_LENGTH_LIMIT)
                {
                    sender = sender.Substring(0, SENDER_LENGTH_LIMIT) + ELLIPSIS;
                }
                _uiComponent.text = sender.ToUpper() + COLON;
            }
        }
    }
}
