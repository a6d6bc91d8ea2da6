/*
 * Pushes the pilot details popup with the controller's current gamer pilot. It returns without
 * doing anything while the model or its pilot is missing.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotShowDetailsPopupController : MonoEventController<GamerPilotModel> {
		public void OnShowPilotDetailsPopup() {
			if (this._model == null) {
				return;
			}

			if (this._model.GamerPilot == null) {
				return;
			}

			PopupSystemController.instance.Push(new PopupRequestModel<GamerPilot>("Popups/PilotDetailsPopup", this._model.GamerPilot));
		}
	}
}
