/*
 * Opens the skill detail popup for one skill and the pilot that owns it. The skill comes from the
 * first bound model and the pilot from the second. The inspector flag _canBeUpgraded is copied
 * into the popup data. TriggerPopupClosedEvent is registered with the request so _onPopupClosed
 * can be fired when the popup closes.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillDetailsController : MonoEventController<GamerPilotSkillModel, GamerPilotModel> {
		[SerializeField]
		private UnityEvent _onPopupClosed;

		[SerializeField]
		private bool _canBeUpgraded = true;

		public void OnDetailsClicked() {
		    GamerPilot gamerPilot = this._model2.GamerPilot;
		    GamerPilotSkill gamerSkill = this._model.GamerPilotSkill;

		    GamerPilotSkillDetailDataModel model = new GamerPilotSkillDetailDataModel(gamerPilot, gamerSkill, this._canBeUpgraded);
		    PopupSystemController.instance.Push(new PopupRequestModel<GamerPilotSkillDetailDataModel>("Popups/PilotSkillDetailPopup", model, this.TriggerPopupClosedEvent));
		}

		private void TriggerPopupClosedEvent() {
		    if (this._onPopupClosed != null) {
			this._onPopupClosed.Invoke();
		    }
		}
	}
}
