/*
 * Shows the stage's energy cost on the loadout screen whenever the LoadoutModel's stage changes.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene{
	public class LoadoutView : MonoEventView<LoadoutModel>
	{
		#region Fields
		[SerializeField]
		Text _stageCost;
		#endregion Fields

		#region Events
		protected override void OnModelUpdate (LoadoutModel model)
		{
			// Skips the update until a stage has been set.
			if (model.Stage == null) {
				return;
			}
			Stage stage = model.Stage.Stage;
			// The cost text is optional; without it, the view does nothing.
			if (_stageCost != null) {
				_stageCost.text = stage.EnergyCost.ToString ();
			}

		}
		#endregion Events
	}

}
