/*
 * Shows the pilot's UpgradeModuleCount as plain text in a Text component.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotUpgradeModuleCountView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.UpgradeModuleCount.ToString();
        }
    }
}
