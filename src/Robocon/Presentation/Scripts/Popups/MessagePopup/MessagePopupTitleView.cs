/*
 * Sets the popup title in upper case. When the title is null or empty, it uses a fixed heading by
 * message type: MESSAGE, INFORMATION, WARNING! or ERROR. Null data, or a type outside those four,
 * leaves the text as it was.
 */
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupTitleView : SingleEventView<Text, MessagePopupModel>
    {
        protected override void OnAllChecked(MessagePopupModel model)
        {
            if (model.Data == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(model.Data.Title))
            {
                _uiComponent.text = model.Data.Title.ToUpper();
            }
            else
            {
                // For example, an empty title with type Warning shows "WARNING!", while a title of
                // "oops" shows "OOPS" whatever the type.
                switch (model.Data.Type)
                {
                    case MessageType.None:
                        _uiComponent.text = "MESSAGE";
                        break;
                    case MessageType.Information:
                        _uiComponent.text = "INFORMATION";
                        break;
                    case MessageType.Warning:
                        _uiComponent.text = "WARNING!";
                        break;
                    case MessageType.Error:
                        _uiComponent.text = "ERROR";
                        break;
                }
            }
        }
    }
}
