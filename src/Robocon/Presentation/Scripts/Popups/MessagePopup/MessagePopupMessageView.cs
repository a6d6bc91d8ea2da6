/*
 * Writes the popup message in upper case into the Text. Null data, or a null or empty message,
 * leaves the previous text unchanged, so a message of "low energy" shows as "LOW ENERGY".
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupMessageView : SingleEventView<Text, MessagePopupModel>
    {
        protected override void OnAllChecked(MessagePopupModel model)
        {
            if (model.Data == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(model.Data.Message))
            {
                return;
            }
            _uiComponent.text = model.Data.Message.ToUpper();
        }
    }
}
