/*
 * Shows the current deck's robots in the AI panel slots and wires each slot's button to remove
 * that slot's AI through the LoadoutController. On each DeckPanelModel update, it first clears
 * every slot's selection and then fills the slots from the deck's ids. The first filled slot whose
 * robot has no AI (AiId 0) is marked selected and stored in SelectedAIModel.
 * LoadoutController.SelectAI later equips the chosen AI on that robot.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Services;
using BridaFen.Robocon.App.Common.EventSystem;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class DeckAIPanelView : MonoEventView<DeckPanelModel>
	{
		#region Fields

		[SerializeField]
		GameObject[] _deckElements;

		/// <summary>
		/// Decides whether slots without a robot stay visible as empty slots or are hidden.
		/// </summary>
		[SerializeField]
		bool showEmpty;
		#endregion Fields

		protected override void Awake ()
		{
			base.Awake ();

			var controller = GetComponentInParent<LoadoutController> ();
			for (int i = 0; i < _deckElements.Length; i++)
			{
				Button button = _deckElements [i].GetComponentInChildren<Button> ();
				// The lambda captures the local button rather than i, so each listener reads its
				// own slot's components when clicked.
				button.onClick.AddListener (() => 
					{
						controller.RemoveAI (button.GetComponentInParent<SquadElementModel> (), button.GetComponentInParent<GamerRobotModel> ());
					}
				);
			}
		}

		protected override void OnModelUpdate (DeckPanelModel model)
		{
			if (model == null || model.deck == null)
				return;
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
			// Reset first so that a deck in which every robot already has an AI leaves no slot
			// selected.
			model.SelectedAIModel = null;
			int[] bodies = model.deck.RobotBodyIds;

			// Loops over the deck's length, so _deckElements needs at least as many entries as
			// RobotBodyIds.
			for (int i = 0; i < bodies.Length; i++) {
				_deckElements [i].GetComponent<SquadElementModel> ().Selected = false;
			}

			bool selected = true;
			// Example: with ids {5, 0, 7}, where robot 5 holds an AI and robot 7 holds none, the
			// second slot is emptied and the third slot is selected.
			for (int i = 0; i < bodies.Length; i++) {
				if (bodies [i] != 0) {
					_deckElements [i].SetActive (true);
					GamerRobot robot = gamer.getRobot (bodies [i]);

					_deckElements [i].GetComponent<GamerRobotModel> ().SetModel (robot);
					if (selected) {
						if (robot.AiId == 0) {
							selected = false;
							_deckElements [i].GetComponent<SquadElementModel> ().Selected = true;
							model.SelectedAIModel = _deckElements [i].GetComponent<GamerRobotModel> ();
						}
					}
				} else {
					_deckElements [i].GetComponent<GamerRobotModel> ().SetModel (null);
					_deckElements [i].SetActive (showEmpty);
				}
			}
		}

		#region Properties

		public GameObject[] DeckElements { get { return _deckElements; } }

		#endregion Properties
	}
}
