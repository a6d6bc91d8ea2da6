/*
 * Holds the deck shown by the loadout panels, plus the slots chosen to receive the next robot or
 * AI; assigning deck notifies the views bound to this model.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Services;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class DeckPanelModel : MonoEventModel<DeckPanelModel>
	{
		#region Fields
		private Deck _deck;
		#endregion Fields

		#region Properties
		public override bool IsEmpty { get { return _deck == null; } }

		public Deck deck { 
			get {
				return _deck;
			}
			set {
				_deck = value;
				// Raised on every assignment, even of the same object, which is how
				// LoadoutController.RebuildDeck forces a redraw.
				RaiseEvent (this);
			}
		}

		public GamerRobotModel SelectedRobotModel { get; set;}
		public GamerRobotModel SelectedAIModel { get; set;}

		#endregion Properties
	}
}
