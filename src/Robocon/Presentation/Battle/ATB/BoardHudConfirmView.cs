/*
 * Enables the confirm button and paints it white only while the model says the current turn is
 * interactable; otherwise the button is grey and disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudConfirmView : BaseBoardView
    {
        [SerializeField]
        private Button actionButton;
	
		[SerializeField]
		private Image actionButtonImage;

		[SerializeField]
		private Color inactiveColor = Color.gray;

		[SerializeField]
		private Color activeColor = Color.white;

        protected override void OnAllChecked(BoardModel model)
        {
            actionButton.interactable = model.IsCurrentTurnInteractable;
            if(!actionButton.interactable)
            {
                actionButtonImage.color = inactiveColor;
            }
            else
            {
                actionButtonImage.color = activeColor;
            }
        }

        protected override void OnModelNotChecked(BoardModel model)
        {
			// A rejected model disables the button but leaves its color as it was.
			actionButton.interactable = false;
        }
    }
}
