/*
 * Handles the skill upgrade button using the skill model and the pilot model. A skill that cannot
 * be upgraded even ignoring cash fires the failure event. An affordable upgrade goes to the pilot
 * service and fires success when the service calls back. Otherwise an insufficient-currency popup
 * shows and the failure event fires.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillUpgradeController : MonoEventController<GamerPilotSkillModel, GamerPilotModel> {
		[SerializeField]
		private UnityEvent _onSuccess;

		[SerializeField]
		private UnityEvent _onFailure;

		public void OnUpgradeClicked() {
		    Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

		    GamerPilotSkill gameSkill = this._model.GamerPilotSkill;

		    if (!gamer.IsPilotSkillUpgradableIgnoreCash(gameSkill)) {
			this.TriggerFailureEvent();
			return;
		    }

		    if (gamer.IsPilotSkillUpgradeAffordable(gameSkill)) {
			// The request names the pilot by master pilot id and the skill by its slot. No failure
			// callback is passed, so a failed request fires neither event from this class.
			PilotService.instance.SkillLevelUp(this._model2.GamerPilot.MasterPilot.Id, this._model.GamerPilotSkill.Slot, this.OnUpgradeSuccess, null);
		    } else {
			this.ShowNotEnoughCashPopup();
			this.TriggerFailureEvent();
		    }
		}

		private void OnUpgradeSuccess() {
		    this.TriggerSuccessEvent();
		}

		private void TriggerSuccessEvent() {
		    if (this._onSuccess != null) {
			this._onSuccess.Invoke();
		    }
		}

		private void TriggerFailureEvent() {
		    if (this._onFailure != null) {
			this._onFailure.Invoke();
		    }
		}

		private void ShowNotEnoughCashPopup() {
		    MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();
		    // The cash item is fetched by using the Cash store constant as an index into the
		    // master item table. The popup then receives it as a Thrift object.
		    Item item = data.Item[(int)Const.Store.Cash];

		    PopupSystemController.instance.Push(new PopupRequestModel<Thrift.Protocol.TBase>("Popups/InsufficientCurrencyPopup", item));
		}
	}
}
