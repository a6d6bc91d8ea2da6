/*
 * Shows the pilot module's description upper-cased in a Text component.
 */
using System;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotModuleDescriptionView : BasePilotModuleView<Text>
    {
        protected override void OnAllChecked(PilotModuleModel model)
        {
            _uiComponent.text = model.PilotModule.Description.ToUpper();
        }
    }
}
