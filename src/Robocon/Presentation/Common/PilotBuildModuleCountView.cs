/*
 * Shows the pilot's BuildModuleCount as plain text, with no formatting or case change.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotBuildModuleCountView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.BuildModuleCount.ToString();
        }
    }
}
