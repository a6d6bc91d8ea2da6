/*
 * Shows or hides the selection pane of a robot list entry to match its SquadElementModel's
 * Selected flag.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Services;
using BridaFen.Robocon.App.Common.EventSystem;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class SquadElementRobotListView : MonoEventView<SquadElementModel>
	{
		#region Fields

		[SerializeField]
		GameObject SelectedPane;

		#endregion Fields
		#region Events

		protected override void OnModelUpdate (SquadElementModel model)
		{
      		// A null model hides the pane rather than leaving its previous state.
      		if (model == null) {
          		SelectedPane.SetActive (false);
				return;
			}
			SelectedPane.SetActive (model.Selected);
		}

		#endregion Events
	}
}
