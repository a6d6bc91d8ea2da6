/*
 * Drives one HUD button for the action type set in actionButtonType, showing whether the current
 * turn offers that action and whether it is the one selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudActionView : BaseBoardView
    {
        [SerializeField]
        public TurnActionType actionButtonType;

        [SerializeField]
        private Image actionButtonImage;
	
		[SerializeField]
		private Button actionButton;

        /// <summary>
        /// keepButtonInteractable forces the button on, whatever value is assigned.
        /// </summary>
        private bool ButtonInteractable
        {
            set
            {
                actionButton.interactable = value || keepButtonInteractable;
            }
        }

        [SerializeField]
        private bool keepButtonInteractable;

        [SerializeField]
        private GameObject notInteractableOverlay;

		[SerializeField]
		private Color inactiveColor = Color.gray;

		[SerializeField]
		private Color activeColor = Color.white;

		[SerializeField]
		private Color selectedColor = Color.yellow;

        protected override bool CheckModel(BoardModel model)
        {
            if (!base.CheckModel(model)) { return false; }
            // Beyond the base check, the button is refreshed only while a turn is being planned
            // and its action table exists.
            if (model.ExecutingActionTurn) { return false; }
            if (model.CurrentTurn.actions == null) { return false; }
            return true;
        }

        protected override void OnAllChecked(BoardModel model)
        {
            bool hasAction = model.CurrentTurn.actions.ContainsKey(actionButtonType);
            bool hasBeenSelected = model.CurrentTurn.currentAction != null && model.CurrentTurn.currentAction.Type == actionButtonType;

            // Color order: an unavailable action is grey, an available and selected one is yellow,
            // and an available unselected one is white (defaults).
            if(!hasAction)
            {
                actionButtonImage.color = inactiveColor;
            }
            else if (hasBeenSelected)
            {
                actionButtonImage.color = selectedColor;
            }
            else
            {
                actionButtonImage.color = activeColor;
            }

            // Clicking is allowed only for an available action that isn't already selected; for
            // example, the selected Attack button is disabled unless it is kept interactable.
            ButtonInteractable =  hasAction && !hasBeenSelected;

            if (notInteractableOverlay)
            {
                // The overlay appears only when the action isn't available.
                notInteractableOverlay.SetActive(!hasAction);
            }
        }

        protected override void OnModelNotChecked(BoardModel model)
        {
			actionButtonImage.color = inactiveColor;
            ButtonInteractable =  false;
        }

    }
}
