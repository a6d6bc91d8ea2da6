/*
 * Shows the icon for the popup's message type. None hides the Image; Information, Warning and
 * Error show it with the matching serialized sprite. Null data, or any other type, leaves the
 * image untouched.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupTypeView : SingleEventView<Image, MessagePopupModel>
    {
        [SerializeField]
        private Sprite _informationIcon;

        [SerializeField]
        private Sprite _warningIcon;

        [SerializeField]
        private Sprite _errorIcon;

        protected override void OnAllChecked(MessagePopupModel model)
        {
            if (model.Data == null)
            {
                return;
            }
            // Each icon case re-activates the object, because an earlier None model may have
            // hidden it.
            switch (model.Data.Type)
            {
                case MessageType.None:
                    _uiComponent.gameObject.SetActive(false);
                    break;
                case MessageType.Information:
                    _uiComponent.gameObject.SetActive(true);
                    _uiComponent.sprite = _informationIcon;
                    break;
                case MessageType.Warning:
                    _uiComponent.gameObject.SetActive(true);
                    _uiComponent.sprite = _warningIcon;
                    break;
                case MessageType.Error:
                    _uiComponent.gameObject.SetActive(true);
                    _uiComponent.sprite = _errorIcon;
                    break;
            }
        }
    }
}
