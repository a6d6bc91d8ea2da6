/*
 * Shows how long ago a chat message was received and keeps that text current. OnAllChecked turns
 * the model's millisecond timestamp into a DateTime and stores it. Unity's per-frame Update then
 * rewrites the Text with DateTimeUtil's elapsed-time string, so the display ages without a new
 * model.
 */
using BridaFen.Chat.App;
using BridaFen.Chat.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.Presentation
{
    /// <summary>
    /// メッセージの受信時間を表す ChatMessageView のコンポーネント。
    /// GameObject にアタッチすると、タイムスタンプ情報を表示できる。
    /// </summary>
    public class ChatMessageTimestampView : BaseChatMessageView<Text>
    {
        /// <summary>
        /// This stays null until a model with a sender is checked, and while it is null Update
        /// leaves the text alone.
        /// </summary>
        private System.DateTime? msgeDateTime;

        public ChatMessageTimestampView() : base()
        {
        }

        protected override void OnAllChecked(ChatMessageModel model)
        {
            if (string.IsNullOrEmpty(model.Sender))
            {
                _uiComponent.text = string.Empty;
            }
            else
            {
                msgeDateTime = DateTimeUtil.CreateDateTimeFromMillisecs(model.TimeStamp);
            }
        }

        private void Update()
        {
            if (msgeDateTime != null)
            {
                _uiComponent.text = DateTimeUtil.GetTimeElapsed(msgeDateTime.Value);
            }
        }
    }
}
