/*
 * Sets the color of the attached Image from a chat message model once that model has passed its
 * checks.
 */
using BridaFen.Chat.App;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.Presentation
{
    public class ChatMessageBackgroundColorView : BaseChatMessageView<Image>
    {
        public ChatMessageBackgroundColorView() : base()
        {
        }

        protected override void OnAllChecked(ChatMessageModel model)
        {
            if(model != null)
            {
                // Regular messages get gray and every other kind gets white, and a null model
                // below also gets gray.
                _uiComponent.color = model.isRegularMessage() ? Color.gray : Color.white;
            }
            else
            {
                _uiComponent.color = Color.gray;
            }
        }
    }
}
