/*
 * Writes the region name from a SurvivalRegionModel into a Text label; with the default format, a
 * region named Desert reads Survival: Desert.
 */
using UnityEngine;
using UnityEngine.UI;

using ThriftMasterData;

using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalRegionNameView : SingleEventView<Text, SurvivalRegionModel> {
        [SerializeField]
        private string _format = "Survival: {0}";

        protected override void OnAllChecked(SurvivalRegionModel model) {
            SurvivalRegion region = model.Region;
            string name = region.Name;
            this._uiComponent.text = string.Format(this._format, name);
        }
    }
}
