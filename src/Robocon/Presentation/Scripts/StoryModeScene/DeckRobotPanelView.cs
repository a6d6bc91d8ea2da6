/*
 * Fills the robot deck panel slots from the current deck and wires each slot's action button to
 * remove its robot through the LoadoutController. On each model update, every slot's selection is
 * cleared and each filled slot receives its GamerRobot. The first empty slot becomes selected and
 * is stored as SelectedRobotModel, which LoadoutController.SelectRobot fills next. A full deck
 * therefore leaves SelectedRobotModel null.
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
	public class DeckRobotPanelView : MonoEventView<DeckPanelModel>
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

        protected override void Awake()
        {
			base.Awake ();

			var controller = GetComponentInParent<LoadoutController> ();
			for (int i = 0; i < _deckElements.Length; i++) {
				// Uses the button exposed by SquadElementModel, while the AI panel takes the first
				// Button found among the slot's children.
				Button button = _deckElements [i].GetComponentInChildren<SquadElementModel> ().Button;
				// Captures the local button, so each listener clears the robot of its own slot.
				button.onClick.AddListener (() => {
						controller.RemoveRobot (button.GetComponentInParent<SquadElementModel>(),button.GetComponentInParent<GamerRobotModel>());

				} );
			}

        }
        protected override void OnModelUpdate (DeckPanelModel model)
		{
			if (model == null || model.deck == null)
				return;
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
			// Cleared first so that a deck with no empty slot gives SelectRobot no target.
			model.SelectedRobotModel = null;
			int[] bodies = model.deck.RobotBodyIds;
			bool selected = true;
			for(int i = 0; i < bodies.Length; i++)
			{
				_deckElements [i].GetComponent<SquadElementModel> ().Selected = false;
			}

			// Example: ids {4, 0, 0} fill the first slot and select the second; the third stays
			// empty and unselected.
			for(int i = 0; i < bodies.Length; i++)
			{
				if(bodies[i] != 0)
				{
					_deckElements [i].SetActive (true);
					GamerRobot robot = gamer.getRobot (bodies [i]);

					_deckElements [i].GetComponent<GamerRobotModel> ().SetModel (robot);
				}
                else
				{
					_deckElements [i].GetComponent<GamerRobotModel>().SetModel(null);
					_deckElements [i].SetActive (showEmpty);
					if (selected) {
						selected = false;
						_deckElements [i].GetComponent<SquadElementModel>().Selected = true;
						model.SelectedRobotModel = _deckElements [i].GetComponent<GamerRobotModel>();
					}
				}
			}
		}

		#region Properties

		public GameObject[] DeckElements { get { return _deckElements; } }

		#endregion Properties
	}
}
