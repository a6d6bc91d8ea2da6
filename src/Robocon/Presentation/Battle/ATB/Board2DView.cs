/*
 * Board view for a 2D layout that turns left mouse clicks into cell input and wires the HUD select
 * and confirm events to the board model. On each frame with a left-button press, a ray is cast
 * from the configured camera against the input layer mask. The hit point, taken relative to this
 * object's position, is mapped to a cell and passed to HandleUserInput. HUD handlers are attached
 * in Start and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Battle;

using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class Board2DView : BaseBoardView
    {
        [SerializeField]
        private LayerMask _inputLayerMask;

        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private BoardHudController _hudController;

        /// <summary>
        /// Static, so every instance shares it: enabling any Board2DView sets it true and disabling
        /// any one sets it false.
        /// </summary>
        public static bool Board2DViewEnabled = true;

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
            }
        }

        private void OnDestroy()
        {
            if (_hudController != null)
            {
                _hudController.SelectedAction -= ClickOnAction;
                _hudController.ConfirmedAction -= ClickOnConfirmAction;
            }
        }

        protected override void OnEnable()
        {
            Board2DViewEnabled = true;
            base.OnEnable();
        }

        protected void OnDisable()
        {
            Board2DViewEnabled = false;
        }

        public void Update()
        {
			if (Input.GetMouseButtonDown(0))
            {
                Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, _inputLayerMask))
                {
                    var cell = _model.Grid.GetCell(hit.point - transform.position, _model.CellSize);
                    _model.HandleUserInput(cell);
                }
            }
		}
    }
}
