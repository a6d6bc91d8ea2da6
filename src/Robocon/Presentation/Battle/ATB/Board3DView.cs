/*
 * Board view for a 3D layout: the HUD select, confirm and auto events go to the board model, and
 * OnTap maps the pointer's raycast world position to a cell for HandleUserInput. Handlers are
 * attached after base Start and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class Board3DView : BaseBoardView
    {
        [SerializeField]
        private BoardHudController _hudController;

        private Camera _camera;

        protected override void Start()
        {
            base.Start();
            SubscribeGridRepresentationToEvents();
        }

        private void SubscribeGridRepresentationToEvents()
        {
            if (_hudController != null)
            {
                _hudController.SelectedAction += ClickOnAction;
                _hudController.ConfirmedAction += ClickOnConfirmAction;
                _hudController.AutoButtonAction += ClickOnAutoButton;
            }
        }

        private void OnDestroy()
        {
            if (_hudController != null)
            {
                _hudController.SelectedAction -= ClickOnAction;
                _hudController.ConfirmedAction -= ClickOnConfirmAction;
                _hudController.AutoButtonAction -= ClickOnAutoButton;
            }
        }

        public void OnTap(PointerEventData eventData)
        {
            // Unlike the 2D view, the world position is used as it is, without offsetting it by
            // this object's position.
            var cell = _model.Grid.GetCell(eventData.pointerCurrentRaycast.worldPosition, _model.CellSize);
            _model.HandleUserInput(cell);
        }
    }
}
