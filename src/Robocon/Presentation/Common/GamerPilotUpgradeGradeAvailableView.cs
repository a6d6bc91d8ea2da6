/*
 * Makes a Selectable interactable only when the pilot can be upgraded regardless of cash. A model
 * that fails the check disables it.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotUpgradeGradeAvailableView : BaseGamerPilotView<Selectable> {

	    protected override void OnAllChecked(GamerPilotModel model) {
		this._uiComponent.interactable = this._model.GamerPilot.CanUpgradeIndependentOfCash();
	    }

	    protected override void OnModelNotChecked (GamerPilotModel model) {
		this._uiComponent.interactable = false;
	    }
	}
}
