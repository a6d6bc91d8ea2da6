/*
 * Hides the close button when the popup data sets HideCloseButton, and shows it otherwise. With
 * null data the button keeps its current state.
 */
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupCloseButtonView : SingleEventView<Button, MessagePopupModel>
    {
        protected override void OnAllChecked(MessagePopupModel model)
        {
            if (model.Data == null)
            {
                return;
            }
            _uiComponent.gameObject.SetActive(!model.Data.HideCloseButton);
        }
    }
}
