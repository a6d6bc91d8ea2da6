/*
 * Holds the stage being prepared for; setting Stage notifies bound views, and the deck-related
 * controllers read its DeckId through Stage.Stage.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class LoadoutModel : MonoEventModel<LoadoutModel>
	{
		#region Fields
		GamerStage _stage;
		#endregion Fields

		#region Properties
		public override bool IsEmpty { get { return _stage == null; } }
		public GamerStage Stage
		{ 
			get {
				return _stage;
			}
			set {
				// A null assignment is logged and ignored, keeping the previous stage, so IsEmpty
				// can only be true before the first valid set.
				if (value != null) {
					_stage = value;
					RaiseEvent (this);
				}
				else {
					Debug.LogError ("StageDetailModel called to set a NULL Model.");
				}
			}
		}
		#endregion Properties
	}
}
