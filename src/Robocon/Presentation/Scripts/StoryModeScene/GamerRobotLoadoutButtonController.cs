/*
 * Handles a tap on a robot in the list. If the robot's family is not yet in the stage's deck, the
 * robot goes into the selected empty slot; otherwise it is removed from the deck.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class GamerRobotLoadoutButtonController : MonoBehaviour
	{
		#region Fields
		#endregion Fields

		#region Events

		public void OnTap(){
			GamerRobotModel robotModel = GetComponentInChildren<GamerRobotModel> ();
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
			LoadoutController control = GetComponentInParent<LoadoutController> ();
			GamerRobotModel tappedRobot = GetComponentInChildren<GamerRobotModel> ();
			// The deck is read from Gamer using the stage's DeckId, so the check reflects the deck
			// as last saved by RebuildDeck.
			Deck selectedDeck = gamer.GetDeck (control.Loadout.Stage.Stage.DeckId);
			bool isSelected = selectedDeck.HasRobotBody (tappedRobot.Robot.Master.FamilyId);
			if(!isSelected){
				// SelectRobot does nothing and returns false when the deck panel has no empty slot
				// selected.
				control.SelectRobot (robotModel);
			}else{
				// This overload finds the deck slot by body id before clearing it.
				control.RemoveRobot (robotModel);
			}

		}

		#endregion Events
	}
}
