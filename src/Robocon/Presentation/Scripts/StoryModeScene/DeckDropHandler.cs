/*
 * Receives a drop on a robot deck slot and asks the parent LoadoutController to swap the robots of
 * the dragged slot and this one.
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
namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class DeckDropHandler : MonoBehaviour, IDropHandler{
		LoadoutController controller;
		private void Start(){
			controller = GetComponentInParent<LoadoutController> ();
		}
		public GamerRobotModel RobotModel{
			get { return GetComponentInChildren<GamerRobotModel> (); }
		}
		#region IDropHandler implementation

		public void OnDrop (PointerEventData eventData)
		{
			// SwapRobots exchanges the two models and rebuilds the deck;
			// DeckDragHandler.RobotModel is still set here because OnDrop comes before OnEndDrag.
			controller.SwapRobots (DeckDragHandler.RobotModel, RobotModel);
		}


		#endregion
		



	}

}
