/*
 * Drag behaviour for a robot slot in the robot deck panel, matching DeckAIDragHandler. Beginning a
 * drag stores the slot in a shared static field, brings it to the top of its siblings and stops it
 * blocking raycasts, so the slot beneath receives the drop. Dragging moves it with the pointer,
 * and ending the drag clears the field, restores raycasts and returns the slot to where it
 * started. DeckDropHandler reads RobotModel while the drop is handled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Services;
using ThriftMasterData;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class DeckDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private static GameObject itemBeingDragged;
		private Camera _camera;
		Vector3 startPosition;
		Transform startParent;

		/// <summary>
		/// Searches the dragged slot's children for the GamerRobotModel, and only has a value
		/// during a drag because the field is cleared on end.
		/// </summary>
		public static GamerRobotModel RobotModel {
			get { return itemBeingDragged.GetComponentInChildren<GamerRobotModel> (); }		
		}
			
		#region IBeginDragHandler implementation

		public void OnBeginDrag (PointerEventData eventData)
		{
			// The camera is looked up under the root at each drag start, and OnDrag uses it to
			// turn screen positions into world positions.
			_camera = transform.root.GetComponentInChildren<Camera> ();
			itemBeingDragged = gameObject;
			startPosition = transform.position;
			transform.SetAsLastSibling ();
			CanvasGroup group = GetComponent<CanvasGroup> ();
			if (group != null) {
				group.blocksRaycasts = false;
			}
		}

		#endregion

		#region IDragHandler implementation

		public void OnDrag (PointerEventData eventData)
		{				
			transform.position = _camera.ScreenToWorldPoint ((Vector3)eventData.position);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0.0f);
		}

		#endregion

		#region IEndDragHandler implementation

		public void OnEndDrag (PointerEventData eventData)
		{
			itemBeingDragged = null;
			CanvasGroup group = GetComponent<CanvasGroup> ();
			if (group != null) {
				group.blocksRaycasts = true;						
			}
			// The position is restored whether or not a drop happened; a swap shows up through the
			// exchanged robot models, not through the slot moving.
			transform.position = startPosition;
		}

		#endregion






	}



}
