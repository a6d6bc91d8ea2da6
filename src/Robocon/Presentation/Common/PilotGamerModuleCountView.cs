/*
 * Shows how many of the pilot's required module the user owns, or "0" when there is no required
 * module.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotGamerModuleCountView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            var module = model.Pilot.RequiredModule;
            _uiComponent.text = module == null ? "0" : module.UserCount.ToString();
        }
    }
}
