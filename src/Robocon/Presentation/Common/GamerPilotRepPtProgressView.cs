/*
 * Fills a Slider with grade-upgrade progress: the owned count of the required module against the
 * upgrade module count. A max-grade pilot shows a full bar instead.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotRepPtProgressView : BaseGamerPilotView<Slider> {

		protected override void OnAllChecked(GamerPilotModel model) {
		    if (model.GamerPilot.MasterPilot.IsMaxGrade) {
			// Setting value and maxValue both to 1 shows a full bar.
			this._uiComponent.value = 1;
			this._uiComponent.maxValue = 1;
			return;
		    }
		    PilotModule module = model.GamerPilot.MasterPilot.RequiredModule;
		    this._uiComponent.maxValue = model.GamerPilot.MasterPilot.UpgradeModuleCount;
		    // Without a required module, the value is 0 and the bar is empty.
		    this._uiComponent.value = (module == null) ? 0 : module.UserCount;
		}
	}
}
