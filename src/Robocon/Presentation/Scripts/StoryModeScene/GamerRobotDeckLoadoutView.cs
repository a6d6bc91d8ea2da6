/*
 * Marks a robot list entry as selected when the current deck contains that robot's family id,
 * re-checking on every DeckPanelModel update.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class GamerRobotDeckLoadoutView : MonoEventView<DeckPanelModel>
	{
		#region Fields

		[SerializeField]
		Button _interactionButton;
		#endregion Fields

		#region Events

		protected override void OnModelUpdate (DeckPanelModel model)
		{
			// Entries without an interaction button are left as they are.
			if (_interactionButton == null) {
				return;
			}

			MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
			GamerRobotModel robotModel = GetComponent<GamerRobotModel> ();
			Robot master;
			Deck deck = model.deck;
			// The deck stores family ids, not body ids, so the robot's body id is first looked up
			// in master data to get its FamilyId.
			masterData.Robot.TryGetValue (robotModel.Robot.RobotBodyId, out master);
			bool isSelected = deck.HasRobotBody (master.FamilyId);
			GetComponent<SquadElementModel> ().Selected = isSelected;
		}

		#endregion Events
	}
}
