/*
 * Writes the pilot's name into a Text component in upper case. An unknown pilot gets the
 * inspector-set placeholder instead.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
    public class CompletePilotNameView : BaseCompletePilotView<Text>
    {
		[SerializeField]
		private string _unknownPiltoName = "UNKNOWN";

		protected override void OnAllChecked(CompletePilotModel model) {
		    if (model.Pilot.IsUnknown) {
			// The placeholder is upper-cased too, so an inspector value of "Unknown" still shows
			// as "UNKNOWN".
			this._uiComponent.text = this._unknownPiltoName.ToUpper();
		    } else {
			this._uiComponent.text = model.Pilot.MasterPilot.Name.ToUpper();
		    }
		}
    }
}
