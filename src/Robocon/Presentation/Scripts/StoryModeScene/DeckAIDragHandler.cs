/*
 * Lets a robot slot in the AI deck panel be dragged. On begin, the slot is stored in a shared
 * static field, raised to the top of the sibling order and set to stop blocking raycasts, so the
 * slot under the pointer receives the drop instead. While dragging, it follows the pointer through
 * the scene camera. On end, it clears the field, blocks raycasts again and snaps back to its start
 * position. DeckAIDropHandler reads RobotModel inside its OnDrop, which the event system raises
 * before OnEndDrag clears the field.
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
		public class DeckAIDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
		{
				/// <summary>
				/// Static so the drop handler on another slot can reach the slot being dragged; it
				/// is null outside a drag.
				/// </summary>
				private static GameObject itemBeingDragged;
				private Camera _camera;
				Vector3 startPosition;
				Transform startParent;

				/// <summary>
				/// Searches upward from the dragged slot for its GamerRobotModel, so it only has a
				/// value between OnBeginDrag and OnEndDrag.
				/// </summary>
				public static GamerRobotModel RobotModel {
						get { return itemBeingDragged.GetComponentInParent<GamerRobotModel> (); }		
				}
			
				#region IBeginDragHandler implementation
		
				public void OnBeginDrag (PointerEventData eventData)
				{
						_camera = transform.root.GetComponentInChildren<Camera> ();
						itemBeingDragged = gameObject;
						startPosition = transform.position;
						// Raising the parent as well as the slot keeps the dragged slot drawn
						// above slots that sit under other parents.
						transform.parent.transform.SetAsLastSibling ();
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
						// Zeroing local z keeps the slot on its canvas plane, whatever depth
						// ScreenToWorldPoint returned.
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0.0f);
				}
		
				#endregion
		
				#region IEndDragHandler implementation
		
				public void OnEndDrag (PointerEventData eventData)
				{
						itemBeingDragged = null;
						transform.SetAsFirstSibling ();
						CanvasGroup group = GetComponent<CanvasGroup> ();
						if (group != null) {
								group.blocksRaycasts = true;
						}
						transform.position = startPosition;
				}
				#endregion
	
		}
}
