/*
 * Shows in a Text the owned count of the pilot's required module, or "0" when the pilot has none.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotRepPtView : BaseGamerPilotView<Text> {

		protected override void OnAllChecked(GamerPilotModel model) {
			PilotModule module = model.GamerPilot.MasterPilot.RequiredModule;
			this._uiComponent.text = (module == null) ? "0" : module.UserCount.ToString();
		}
	}
}
