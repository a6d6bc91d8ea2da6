/*
 * Receives a drop on an AI deck slot and asks the LoadoutController above it to swap AI between
 * the dragged robot and this slot's robot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Services;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain;
namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
		public class DeckAIDropHandler : MonoBehaviour, IDropHandler
		{
				LoadoutController controller;
				private void Start ()
				{
						controller = GetComponentInParent<LoadoutController> ();
				}
				/// <summary>
				/// Searched upward from this slot, whereas DeckDropHandler searches its children.
				/// </summary>
				public GamerRobotModel RobotModel {
						get { return GetComponentInParent<GamerRobotModel> (); }
				}
				#region IDropHandler implementation
		
				public void OnDrop (PointerEventData eventData)
				{
						// The dragged robot comes from the static DeckAIDragHandler.RobotModel,
						// which is still set because OnDrop runs before the drag handler's
						// OnEndDrag.
						controller.SwapAI (DeckAIDragHandler.RobotModel, RobotModel);
				}
	
		
				#endregion
		}

}
