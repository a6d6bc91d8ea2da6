/*
 * Handles the pilot grade upgrade button. If upgrading is not possible even ignoring cash, it
 * fires the not-enough-cash event. If upgrading is possible with cash, it calls the pilot service.
 * Otherwise it shows the insufficient-currency popup and fires the not-enough-modules event. On
 * service success, a cut-in popup is pushed before the upgrade event fires.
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
    public class GamerPilotUpgradeGradeController : MonoEventController<GamerPilotModel> {

	[SerializeField]
	private UnityEvent _onUpgrade;
	[SerializeField]
	private UnityEvent _onNotEnoughModules;
	[SerializeField]
	private UnityEvent _onNotEnoughCash;

	public void OnUpgradeClicked() {
	    Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
	    if (!gamer.CanUpgradeIgnoringCash(this._model.GamerPilot.MasterPilot)) {
		this.TriggerNotEnoughCashEvent();
		return;
	    }

	    if (gamer.CanUpgrade(this._model.GamerPilot.MasterPilot)) {
		// The service call uses the gamer pilot's PilotId, while the checks use its MasterPilot.
		// No failure callback is given, so a failed request fires none of the three events.
		PilotService.instance.Upgrade(this._model.GamerPilot.PilotId, this.OnUpgradeSuccess, null);
	    } else {
		this.ShowNotEnoughCashPopup();
		this.TriggerNotEnoughModulesEvent();
	    }
	}

	private void OnUpgradeSuccess() {
	    // The cut-in popup is pushed before the upgrade event, so listeners run after the popup is
	    // already queued.
	    this.ShowUpgradeSuccessPopup();
	    this.TriggerUpgradeEvent();
	}

	private void TriggerUpgradeEvent() {
	    if (this._onUpgrade != null) {
		this._onUpgrade.Invoke();
	    }
	}

	private void TriggerNotEnoughModulesEvent() {
	    if (this._onNotEnoughModules != null) {
		this._onNotEnoughModules.Invoke();
	    }
	}

	private void TriggerNotEnoughCashEvent() {
	    if (this._onNotEnoughCash != null) {
		this._onNotEnoughCash.Invoke();
	    }
	}

	private void ShowNotEnoughCashPopup() {
	    MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();
	    // The cash item comes from the master item table, indexed by the Cash store constant, and
	    // is passed to the popup as a Thrift object.
	    Item window_item = data.Item[(int)Const.Store.Cash];

	    PopupSystemController.instance.Push(new PopupRequestModel<Thrift.Protocol.TBase>("Popups/InsufficientCurrencyPopup", window_item));
	}

	private void ShowUpgradeSuccessPopup() {
	    PopupSystemController.instance.Push(new PopupRequestModel<Pilot>("Popups/UpgradePilotCutIn", this._model.GamerPilot.MasterPilot));
	}
    }
}
