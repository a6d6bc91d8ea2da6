/*
 * Edit-deck scene components. Select buttons pass their pilot or robot to the nearest
 * EditDeckSceneController. Populators give the deck and gamer models to views inside spawned
 * objects. Drag handlers lift an item under a drag parent and make it follow the pointer; a robot
 * carries its pilot along. On release the item snaps back. Drop handlers read the static Slot of
 * the dragged item and ask the controller to swap it with their own Slot. This works because the
 * EventSystem fires OnDrop before OnEndDrag clears the dragged item.
 */
using UnityEngine;
using BridaFen.MVP;
using BridaFen.MVP.Common;

using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.App.SceneController;

namespace BridaFen.Robocon.Presentation.Scripts.EditDeckScene {
    public class EditDeckPilotButtonController : MonoBehaviour {

        [SerializeField]
        private GamerPilotModel _buttonGamerPilot;

        /// <summary>
        /// The controller is looked up from this component on every press rather than cached, then
        /// handed the pilot wrapped by the serialized model.
        /// </summary>
        public void OnSelect () {
            EditDeckSceneController controller = ComponentUtility.FindComponentBottomUp<EditDeckSceneController> (this, true);
            controller.SetConfigurePilotLoadout (_buttonGamerPilot.GamerPilot);
        }
    }
    public class EditDeckRobotButtonController : MonoBehaviour {

        [SerializeField]
        private GamerRobotModel _buttonGamerRobot;

        public void OnSelect () {
            EditDeckSceneController controller = ComponentUtility.FindComponentBottomUp<EditDeckSceneController> (this, true);
            controller.SetConfigureRobotLoadout (_buttonGamerRobot.Robot);
        }
    }
    public class PilotContentPopulator : MonoBehaviour {

        [SerializeField]
        DeckModel _deckModel;  

        [SerializeField]
        GamerPilotModel _gamerPilot;

        /// <summary>
        /// Finds the DeckGamerPilotView inside the spawned object and gives it this populator's
        /// deck and gamer-pilot models.
        /// </summary>
        public void ProcessGameObject(GameObject objinst) {
            var pilot = ComponentUtility.FindComponentBottom<Scripts.EditDeckScene.DeckGamerPilotView> (objinst, true);
            pilot.Model = _deckModel;
            pilot.Model3 = _gamerPilot;

        }
    }
    public class PilotDragHandler : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.IBeginDragHandler {
        /// <summary>
        /// Static, so it is shared by every PilotDragHandler. OnBeginDrag sets it and OnEndDrag
        /// clears it, and Slot reads it in between.
        /// </summary>
        static GameObject itemBeingDragged;
        [SerializeField]
        private Transform _dragParent;
        private Camera _camera;
        Vector3 startPosition;
        Transform startParent;

        /// <summary>
        /// Only valid during a drag. Outside one, itemBeingDragged is null and this getter throws
        /// NullReferenceException.
        /// </summary>
        public static int Slot {
            get {
                PilotModel pilotModel = itemBeingDragged.GetComponent<PilotModel> ();
                DeckModel deckModel = itemBeingDragged.GetComponentInParent<DeckModel> ();

                return deckModel.GetPilotSlot(pilotModel.Pilot);
            }
        }

        public void OnBeginDrag (UnityEngine.EventSystems.PointerEventData eventData) {

			// The camera is found anew on each drag and is used by OnDrag to turn the pointer
			// position into world space.
			_camera = transform.root.GetComponentInChildren<Camera>();
            itemBeingDragged = gameObject;
            startPosition = transform.position;
            startParent = transform.parent;
            // Passing true keeps the item's world position, so it does not jump when it moves
            // under the drag parent.
            transform.SetParent (_dragParent, true);

            CanvasGroup canvasGroup = GetComponent<CanvasGroup> ();
            if(canvasGroup != null) {
                // Lets pointer raycasts pass through the dragged item, so the drop target
                // underneath, not the item itself, receives OnDrop.
                canvasGroup.blocksRaycasts = false;
            }
        }

        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
            transform.position = _camera.ScreenToWorldPoint((Vector3)eventData.position);
			// Forces local depth to 0 so the item stays in its parent's plane whatever depth
			// ScreenToWorldPoint produced.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        }

        public void OnEndDrag (UnityEngine.EventSystems.PointerEventData eventData) {
            itemBeingDragged = null;
            CanvasGroup canvasGroup = GetComponent<CanvasGroup> ();
            if(canvasGroup != null) {
                canvasGroup.blocksRaycasts = true;
            }
            // The item always returns to its starting parent and position. Any swap shows up
            // through the controller, not through where the item was dropped.
            transform.SetParent(startParent);
            transform.position = startPosition;
        }
    }
    public class PilotDropHandler : MonoBehaviour, UnityEngine.EventSystems.IDropHandler {
        [SerializeField]
        private PilotModel _pilotModel;
        EditDeckSceneController controller;
        void Start() {
            // The controller is resolved from the parents once, so OnDrop depends on Start having
            // run.
            controller = GetComponentInParent<EditDeckSceneController> ();
        }

        public int Slot { get; set; }

        public void OnDrop (UnityEngine.EventSystems.PointerEventData eventData) {
            // Swaps the slot of the pilot being dragged with this target's slot.
            controller.SwapPilot (PilotDragHandler.Slot, Slot);
        }
    }

    public class RobotContentPopulator : MonoBehaviour {

        [SerializeField]
        DeckModel _deckModel;  

        [SerializeField]
        GamerRobotModel _gamerRobot;

        public void ProcessGameObject(GameObject objinst) {
            var robot = ComponentUtility.FindComponentBottom<Scripts.EditDeckScene.DeckGamerRobotView> (objinst, true);
            robot.Model = _deckModel;
            robot.Model3 = _gamerRobot;

        }
    }
    public class RobotDragHandler : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.IBeginDragHandler {
        static GameObject itemBeingDragged;
        [SerializeField]
        private Transform _pilot;
        [SerializeField]
        private Transform _dragParent;
        private Camera _camera;
        Vector3 startRobotPosition;
        Transform startRobotParent;

        Vector3 startPilotPosition;
        Transform startPilotParent;
        float xdiff;
        float ydiff;

        public static int Slot {
            get {
                RobotBodyModel robotModel = itemBeingDragged.GetComponent<RobotBodyModel> ();
                DeckModel deckModel = itemBeingDragged.GetComponentInParent<DeckModel> ();

                return deckModel.GetRobotSlot(robotModel.Body);
            }
        }

        public void OnBeginDrag (UnityEngine.EventSystems.PointerEventData eventData) {
			_camera = transform.root.GetComponentInChildren<Camera>();
            itemBeingDragged = gameObject;

            startRobotPosition = transform.position;
            startPilotPosition = _pilot.position;

            startRobotParent = transform.parent;
            startPilotParent = _pilot.parent;

            transform.SetParent (_dragParent, true);
            _pilot.SetParent(_dragParent, true);

            // The offsets are taken after both transforms share _dragParent, so they are in the
            // same local space. For example, pilot (10, 40) and robot (0, 0) give xdiff 10 and
            // ydiff 40.
            xdiff = _pilot.localPosition.x - transform.localPosition.x;
            ydiff = _pilot.localPosition.y - transform.localPosition.y;

            CanvasGroup canvasGroup = GetComponent<CanvasGroup> ();
            if(canvasGroup != null) {
                canvasGroup.blocksRaycasts = false;
            }
        }

        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
            transform.position = _camera.ScreenToWorldPoint((Vector3)eventData.position);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
            _pilot.position = _camera.ScreenToWorldPoint((Vector3)eventData.position);
            // The pilot is put at the pointer and then shifted by the stored offsets. With the
            // example offsets it stays 10 right of and 40 above the robot.
            _pilot.localPosition = new Vector3(_pilot.localPosition.x + xdiff, _pilot.localPosition.y + ydiff, 0);

        }

        public void OnEndDrag (UnityEngine.EventSystems.PointerEventData eventData) {
            itemBeingDragged = null;
            CanvasGroup canvasGroup = GetComponent<CanvasGroup> ();
            if(canvasGroup != null) {
                canvasGroup.blocksRaycasts = true;
            }

            transform.SetParent(startRobotParent);
            transform.position = startRobotPosition;
           
            // The pilot goes back to its own original parent and position, independently of the
            // robot.
            _pilot.SetParent(startPilotParent);
            _pilot.position = startPilotPosition;

        }
    }
    public class RobotDropHandler : MonoBehaviour, UnityEngine.EventSystems.IDropHandler {
        [SerializeField]
        private RobotBodyModel _robotBodyModel;
        EditDeckSceneController controller;
        void Start() {
            controller = GetComponentInParent<EditDeckSceneController> ();
        }

        public int Slot { get; set; }

        public void OnDrop (UnityEngine.EventSystems.PointerEventData eventData) {
            // Uses the robot handler's separate static drag item, so dropping a pilot on a robot
            // target reads RobotDragHandler.Slot, not PilotDragHandler.Slot.
            controller.SwapRobot (RobotDragHandler.Slot, Slot);
        }
    }
}
