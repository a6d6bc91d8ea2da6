/*
 * Colors the auto button white while auto mode is off and yellow while it is on (defaults), and
 * keeps the color in step with the model's AutoChanged event.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudAutoView : BaseBoardView
    {
        [SerializeField]
        private Button autoButton;
	
		[SerializeField]
		private Image actionButtonImage;

		[SerializeField]
		private Color activeColor = Color.white;

		[SerializeField]
		private Color selectedColor = Color.yellow;

        protected override void OnAllChecked(BoardModel model)
        {
            actionButtonImage.color = !model.AutoModeOn ? activeColor : selectedColor;
            autoButton.interactable = true;
            // The handler is removed before it is added, so RefreshAuto
            // runs once per change.
            model.AutoChanged -= RefreshAuto;
            model.AutoChanged += RefreshAuto;
        }

        /// <summary>
        /// Repaints from the model's current auto state; it doesn't change that state.
        /// </summary>
        public void OnClick()
        {
            RefreshAuto();
        }

        public void RefreshAuto()
        {
            // Reads _model, so it needs a bound model.
            actionButtonImage.color = !_model.AutoModeOn ? activeColor : selectedColor;
        }
    }
}
